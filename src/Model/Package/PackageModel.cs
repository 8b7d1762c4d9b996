using System.Collections.Generic;
using Galletor.Hunter.Framework.Common;
using Galletor.Hunter.Model.VO.Common;
using Galletor.Hunter.Util;

namespace Galletor.Hunter.Model.Package
{
    /// <summary>
    /// An item in the package: num is its count, level its enhancement level.
    /// </summary>
    public class PackageInfoVO
    {
        public int itemId;
        public int level;
        public int num;

        public ItemVO ItemVO { get { return Singleton<StaticHttpData>.Instance.GetItem(itemId); } }
    }

    /// <summary>
    /// The server's answer to a change of the package: each item with its new count.
    /// </summary>
    public class PackageChangeVO
    {
        public List<PackageInfoVO> items;
    }

    public class PackageModel
    {
        public readonly Dictionary<int, PackageInfoVO> Items = new Dictionary<int, PackageInfoVO>();

        /// <summary>
        /// Puts each changed item in the package at its new count; a count of 0 removes it.
        /// </summary>
        public void ModifyPackage(PackageChangeVO packageChange)
        {
            foreach (PackageInfoVO item in packageChange.items)
            {
                if (item.num > 0)
                    Items[item.itemId] = item;
                else
                    Items.Remove(item.itemId);
            }
        }
    }
}
