using System.Collections.Generic;
using Galletor.Hunter.Framework.Common;

namespace Galletor.Hunter.Model.Equipment
{
    /// <summary>
    /// An item of the package recommended for an equipment part.
    /// </summary>
    public class CommendEquipmentVO
    {
        public int Part;
        public int ItemId;
    }

    public class EquipmentModel : Singleton<EquipmentModel>
    {
        /// <summary>
        /// The recommended equipment, at most one a part.
        /// </summary>
        public readonly List<CommendEquipmentVO> CommendEquipments = new List<CommendEquipmentVO>();

        /// <summary>
        /// The recommended equipment for the part, or null.
        /// </summary>
        public CommendEquipmentVO CommendEquipmentsByPart(int part)
        {
            return CommendEquipments.Find(c => c.Part == part);
        }
    }
}
