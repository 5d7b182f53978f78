/*
 * Declares an empty public class whose only member is a parameterless constructor.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Peldador.TransApplet70.ImagePreProcessing70
{
public class readme
{
public readme()
{}
}
}
