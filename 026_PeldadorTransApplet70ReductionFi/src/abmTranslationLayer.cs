/*
 * Holds the owning ReductionFilter70, an abmTranslationLayerOriginal built from it, and an
 * RGBFilter that is given this layer.
 */
namespace Peldador.TransApplet70.ReductionFilter70
{
    class abmTranslationLayer
    {
        public ReductionFilter70 a;

        public abmTranslationLayerOriginal abmtrlo;

        internal RGBFilter rgb;


        public abmTranslationLayer(ReductionFilter70 a1)
        {
            a = a1;
            abmtrlo = new abmTranslationLayerOriginal(a1);

            rgb = new RGBFilter(this);
        }
    }
}
