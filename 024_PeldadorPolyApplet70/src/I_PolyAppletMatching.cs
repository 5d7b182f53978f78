/*
 * Declares a contract of two match11 overloads, taking int or char arrays.
 */
namespace Peldador.PolyApplet70
{
    public interface I_PolyAppletMatching
    {
        NNResults match11(int[] matchArray);

        NNResults match11(char[] matchArray);
    }
}
