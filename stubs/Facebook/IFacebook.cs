// Stand-in for the Facebook SDK's platform interface; the game calls nothing on it.
namespace Facebook
{
    public interface IFacebook
    {
    }
}
