using System;

namespace Galletor.Hunter.Framework
{
    /// <summary>
    /// The Resources path of the prefab that a dialog is built from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RequirePrefabAttribute : Attribute
    {
        public readonly string Path;

        public RequirePrefabAttribute(string path)
        {
            Path = path;
        }
    }
}
