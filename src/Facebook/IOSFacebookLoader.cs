/*
 * Loader whose fb property returns the IOSFacebook component obtained from FBComponentFactory.
 */
using static FB;

namespace Facebook
{
    public class IOSFacebookLoader : CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>();
            }
        }

        public IOSFacebookLoader()
        {
        }
    }
}
