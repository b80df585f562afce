// Stand-in for the NOAH ad SDK: the interface its callback receiver implements; the SDK reaches the
// receiver's On* methods by message.
namespace NoahUnity
{
    public interface NoahHandlerInterface
    {
    }
}
