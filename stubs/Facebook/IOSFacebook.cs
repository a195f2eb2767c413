// Stand-in for the Facebook SDK's iOS implementation component; it does nothing.
using UnityEngine;

namespace Facebook
{
    public class IOSFacebook : MonoBehaviour, IFacebook
    {
    }
}
