namespace Galletor.Hunter.Model.VO.Common
{
    /// <summary>
    /// A row of the item table.
    /// </summary>
    public class ItemVO
    {
        public int id;
        public string name;
        public string icon;
        public int quality;
        public string max_lapnum;
        public int level;
    }

    /// <summary>
    /// A row of the exchange-shop table: the goods id, what it sells and for how much.
    /// </summary>
    public class ExcShopVO
    {
        public int id;
        public int type;
        public int item_id;
        public int price;
    }

    /// <summary>
    /// The player level at which a system opens.
    /// </summary>
    public class UnlockSystemVO
    {
        public string module;
        public string system;
        public int unlock_lv;
    }
}
