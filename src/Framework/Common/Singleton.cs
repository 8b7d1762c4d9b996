namespace Galletor.Hunter.Framework.Common
{
    /// <summary>
    /// One instance per type, made on first use.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new T();
                return _instance;
            }
        }
    }
}
