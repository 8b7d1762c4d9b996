namespace Galletor.Hunter.Manager
{
    public static class ResourceManager
    {
        /// <summary>
        /// The Resources path of a UI image. The flags pick atlas and language variants, of which
        /// this build has none.
        /// </summary>
        public static string GetPath(bool isAtlas, bool isLanguage, string path)
        {
            return "UI/" + path;
        }
    }
}
