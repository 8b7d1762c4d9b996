/*
 * Maps each slot object's name to its equipment part number, from Weapon as 1 to Ring as 6, in one
 * table built when the class is first used.
 */
using System.Collections.Generic;

namespace Galletor.Hunter.Controller.Equipment
{
    /// <summary>
    /// An equipment part. Entitys maps each slot object's name to its part.
    /// </summary>
    public class EquipmentPartEntity
    {
        /// <summary>
        /// Keys match the slot object's name exactly and case by case, so a slot with any other
        /// name has no entry here.
        /// </summary>
        public static readonly Dictionary<string, EquipmentPartEntity> Entitys = new Dictionary<string, EquipmentPartEntity>
        {
            { "Weapon", new EquipmentPartEntity(1) },
            { "Helmet", new EquipmentPartEntity(2) },
            { "Armor", new EquipmentPartEntity(3) },
            { "Belt", new EquipmentPartEntity(4) },
            { "Shoes", new EquipmentPartEntity(5) },
            { "Ring", new EquipmentPartEntity(6) }
        };

        public readonly int Part;

        public EquipmentPartEntity(int part)
        {
            Part = part;
        }
    }
}
