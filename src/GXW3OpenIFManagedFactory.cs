/*
 * Hands out one shared IGXW3OpenIFManaged through the singleton Instance. Create builds it on
 * first use and returns that same object until Destroy disposes it and clears the field; the next
 * Create then builds a new one.
 */
namespace GalleRex.FA.PLC {
    
    public sealed class GXW3OpenIFManagedFactory {
        
        private IGXW3OpenIFManaged myOpenIF;
        
        private GXW3OpenIFManagedFactory() {
            myOpenIF = null;
        }
        
        public static GXW3OpenIFManagedFactory Instance {
            get {
                return m_instance;
            }
        }

        public IGXW3OpenIFManaged Create() {
            if ((myOpenIF == null)) {
                myOpenIF = new GXW3OpenIFManaged();
            }
            return myOpenIF;
        }
        
        public void Destroy() {
            System.IDisposable disposable = myOpenIF as System.IDisposable;
            if ((disposable != null)) {
                disposable.Dispose();
            }
            myOpenIF = null;
        }
        
        private static readonly GXW3OpenIFManagedFactory m_instance = new GXW3OpenIFManagedFactory();
    }
}
