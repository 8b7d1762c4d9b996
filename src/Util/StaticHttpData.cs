/*
 * Loads the StaticData JSON once, when an instance is made, into lists of item, exchange-shop,
 * unlock and vip rows. Each lookup searches its list in order and returns the first matching row,
 * or null if no row matches.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Galletor.Hunter.Config;
using Galletor.Hunter.Model.Vip;
using Galletor.Hunter.Model.VO.Common;

namespace Galletor.Hunter.Util
{
    /// <summary>
    /// The static game tables, read from Resources/Data/StaticData.
    /// </summary>
    public class StaticHttpData
    {
        public class Tables
        {
            public List<ItemVO> item;
            public List<ExcShopVO> exc_shop;
            public List<UnlockSystemVO> unlock_system;
            public List<VIPVo> vip;
        }

        /// <summary>
        /// Throws if the resource is missing. A table absent from the JSON leaves its list null,
        /// and lookups on that list then throw.
        /// </summary>
        private readonly Tables _tables = JsonMapper.ToObject<Tables>(Resources.Load<TextAsset>("Data/StaticData").text);

        public ItemVO GetItem(int id)
        {
            return _tables.item.Find(i => i.id == id);
        }

        public ExcShopVO GetExcShopType1ByItem(int itemId)
        {
            return _tables.exc_shop.Find(s => s.type == 1 && s.item_id == itemId);
        }

        public UnlockSystemVO GetUnlockSystem(ModuleEnum module)
        {
            // Matches the enum's name as text, so WorldBoss needs a row whose module is exactly
            // WorldBoss.
            return _tables.unlock_system.Find(u => u.module == module.ToString());
        }

        /// <summary>
        /// The level's row, or null past the table.
        /// </summary>
        public VIPVo GetVipByVipLevel(int lv)
        {
            return _tables.vip.Find(v => v.lv == lv);
        }

        public int VipMaxLv()
        {
            // Enumerable.Max throws InvalidOperationException when the vip table is empty.
            return _tables.vip.Max(v => v.lv);
        }
    }
}
