/*
 * Declares a contract that maps an integer index to an integer attribute.
 */
namespace Peldador.TransApplet70.Attributor70
{
    public interface I_Attributor
    {
        int getAttributes(int i);
    }
}
