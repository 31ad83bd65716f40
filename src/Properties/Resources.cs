/*
 * Lazily builds and caches a ResourceManager for EVSAZO.Properties.Resources in this assembly the
 * first time ResourceManager is read.
 */
namespace EVSAZO.Properties
{
    using System.Resources;

    internal class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("EVSAZO.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
    }
}
