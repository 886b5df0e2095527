/*
 * Platform hook for showing a text message briefly or for longer.
 */
namespace Admin.Dados
{
    public interface IMessage
    {
        void Longtime(string message);

        void Shorttime(string message);
    }
}
