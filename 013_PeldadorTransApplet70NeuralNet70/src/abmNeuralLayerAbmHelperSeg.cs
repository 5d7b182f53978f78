/*
 * Translates numeric variable codes into setter calls on the wrapped PolyApplet70 instance,
 * passing the setting value straight through. Codes 6 to 11, 13 and 14 each map to a single
 * setter, code 4 goes to the symmetry handler, and any other code is ignored. Each public symmetry
 * setter first sets the symmetry range to cover all neurons, then sets the symmetry type.
 */
using Peldador.PolyApplet70;

namespace Peldador.TransApplet70.NeuralNet70
{
    internal class abmNeuralLayerAbmHelperSeg 
    {
        PolyApplet70.PolyApplet70 abm;
        public abmNeuralLayerAbmHelperSeg(PolyApplet70.PolyApplet70 abm1)
        {
            this.abm = abm1;
        }

        internal void updateABM(int iVariableCode, int iSetting)
        {
            // Codes with no case, such as 5 or 12, fall through the switch and change nothing.
            switch(iVariableCode)
            {
                case 4:
                    Com4_symmetry(iSetting);
                    break;
                case 6:
                    abm.setTranslationType(iSetting);
                    break;
                case 7:
                    abm.setScalingType(iSetting);
                    break;
                case 8:
                    abm.setRotationType(iSetting);
                    break;
                case 9:
                    abm.setBlurring(iSetting);
                    break;
                case 10:
                    abm.setSensitivity(iSetting);
                    break;
                case 11:
                    abm.setInternalThreshold(iSetting);
                    break;
                case 13:
                    abm.setSegmentSize(iSetting);
                    break;
                case 14:
                    abm.setImageType(iSetting);
                    break;
            }
        }

        /// <summary>
        /// Settings 3 to 6 choose the matching symmetry type and 0 removes symmetry; any other
        /// value, such as 2 or 7, falls back to type 3 through setSymmetryT.
        /// </summary>
        private void Com4_symmetry(int iSetting)
        {
            if (iSetting == 3) { setSymmetryT(); return; }
            if (iSetting == 4) { setSymmetryS(); return; }
            if (iSetting == 5) { setSymmetryR(); return; }
            if (iSetting == 6) { setSymmetrySR(); return; }
            if (iSetting == 0) { deleteSymmetry(); return; }
            setSymmetryT();
        }


        public void setSymmetryT()
        {
            // The range runs from neuron 0 to W times H minus 1, so a 10 by 5 neuron grid gives 0
            // to 49; the grid size is passed as well, and all of this is set before the type.
            this.abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            this.abm.setSymmetry(3);
        }
        public void setSymmetryS()
        {
            this.abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            this.abm.setSymmetry(4);
        }
        public void setSymmetryR()
        {
            this.abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            this.abm.setSymmetry(5);
        }
        public void setSymmetrySR()
        {
            this.abm.setSymDimension(0, abm.getNeuronW() * abm.getNeuronH() - 1, abm.getNeuronW(), abm.getNeuronH());
            this.abm.setSymmetry(6);
        }
        public void deleteSymmetry()
        {
            this.abm.deleteSymmetry();
        }
    }
}
