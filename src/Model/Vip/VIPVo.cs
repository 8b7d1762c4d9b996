/*
 * One row of the vip table, which JsonMapper fills from the StaticData vip list by matching field
 * names to JSON keys; lookups search on lv.
 */
namespace Galletor.Hunter.Model.Vip
{
    /// <summary>
    /// A VIP level's requirement and benefits.
    /// </summary>
    public class VIPVo
    {
        public int lv;
        public int recharge;
        public int search_time;
        public int quick_fight_num;
        public string exp_add;
        public int resign_num;
        public string open_slot_add;
        public int horn_num;
        public int vip_dungeon;
        public int giftNum;
        public string itemName;
    }
}
