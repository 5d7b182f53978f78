/*
 * Moves tuning settings between the fields inherited from TransAppletParametersData and the live
 * objects of the image pipeline: pre-processing, image processing, reduction, signature,
 * unsupervised, bio and neural filters, and the neural net. Each setXxxData method pushes the
 * stored fields into the filter object through its setters, then calls the matching getXxxData to
 * copy the filter's reported values back into the same fields. The stored record therefore ends up
 * matching what the filter holds. Two preset methods first write fixed values into the fields,
 * then run the setters for the four front-end stages in pipeline order.
 */
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.NeuralNet70;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.UnsupervisedFilter70;

namespace Peldador.TransApplet70.TransAppletParameters
{
    /// <summary>
    /// The stored values live in inherited fields, so any code holding the same instance sees the
    /// values changed by these calls.
    /// </summary>
    public class TranaAppletParameters : TransAppletParametersData
    {
        bool isTNS;

        /// <summary>
        /// Adds no initialisation of its own; every field starts with whatever
        /// TransAppletParametersData gives it.
        /// </summary>
        public TranaAppletParameters()
        {
        }

        /// <summary>
        /// Returns the result of the read-back, which is always true, so the return value never
        /// signals a failure. A null ipre70 throws NullReferenceException at the first setter call,
        /// before any field or filter value has changed.
        /// </summary>
        public bool setPreProcessingFilterData(ImagePreProcessing70.ImagePreProcessing70 ipre70)
        {
            ipre70.setBorderCut(imagePreProcessing_BorderCut);
            ipre70.setMaskX(imagePreProcessing_MaskX);
            ipre70.setMaskY(imagePreProcessing_MaskY);
            ipre70.setMaskW(imagePreProcessing_MaskW);
            ipre70.setMaskH(imagePreProcessing_MaskH);
            ipre70.setMaskType(imagePreProcessing_MaskType);
            ipre70.setStickShift(imagePreProcessing_StickShift);
            ipre70.setSkipEmptySpaceType(imagePreProcessing_SkipEmptyBorderType);
            ipre70.setSkipEmptySpacePercentage(imagePreProcessing_SkipPercent);
            ipre70.setSkipEmptySpaceThresholdFilter(imagePreProcessing_SkipThresholdFilter);
            ipre70.setSkipEmptySpaceEdgeFilter(imagePreProcessing_SkipEdgeFilter);
            ipre70.setFixedPixelSizeW(imagePreProcessing_FixedPixelSizeW);
            ipre70.setFixedPixelSizeH(imagePreProcessing_FixedPixelSizeH);
            // After this read-back, the fields hold what ipre70 reports, not necessarily the
            // values just passed in. The fixed pixel size fields are pushed above but are not
            // among the values read here.
            return getPreProcessingFilterData(ipre70);
        }

        /// <summary>
        /// Can be called on its own to capture the current state of an ipre70 into this record,
        /// overwriting the stored pre-processing fields. Always returns true.
        /// </summary>
        public bool getPreProcessingFilterData(ImagePreProcessing70.ImagePreProcessing70 ipre70)
        {
            imagePreProcessing_BorderCut = ipre70.getBorderCut();
            imagePreProcessing_MaskX = ipre70.getMaskX();
            imagePreProcessing_MaskY = ipre70.getMaskY();
            imagePreProcessing_MaskW = ipre70.getMaskW();
            imagePreProcessing_MaskH = ipre70.getMaskH();
            imagePreProcessing_MaskType = ipre70.getMaskType();
            imagePreProcessing_StickShift = ipre70.getStickShift();
            imagePreProcessing_SkipEmptyBorderType = ipre70.getSkipEmptySpaceType();
            imagePreProcessing_SkipPercent = ipre70.getSkipEmptySpacePercentage();
            imagePreProcessing_SkipThresholdFilter = ipre70.getSkipEmptySpaceThresholdFilter();
            imagePreProcessing_SkipEdgeFilter = ipre70.getSkipEmptySpaceEdgeFilter();
            return true;
        }

        /// <summary>
        /// Pushes the edge, threshold and clean-up filter selections, the double-processing value
        /// and the nine R1 through B3 values. It then reads them all back through
        /// getImageProcessingFilterData.
        /// </summary>
        public bool setImageProcessingFilterData(ImageProcessing70.ImageProcessing70 ip70)
        {
            ip70.setEdgeFilter(imageProcessing_edgeFilter);
            ip70.setThresholdFilter(imageProcessing_thresholdFilter);
            ip70.setCleanUpFilter(imageProcessing_cleanUpFilter);
            ip70.setDoubleImageProcessing(imageProcessing_doubleProcessing);
            ip70.setR1(imageProcessing_R1);
            ip70.setR2(imageProcessing_R2);
            ip70.setR3(imageProcessing_R3);
            ip70.setG1(imageProcessing_G1);
            ip70.setG2(imageProcessing_G2);
            ip70.setG3(imageProcessing_G3);
            ip70.setB1(imageProcessing_B1);
            ip70.setB2(imageProcessing_B2);
            ip70.setB3(imageProcessing_B3);
            return getImageProcessingFilterData(ip70);
        }

        /// <summary>
        /// Overwrites every image-processing field that setImageProcessingFilterData pushes, so a
        /// set followed by this get leaves the record in step with ip70.
        /// </summary>
        public bool getImageProcessingFilterData(ImageProcessing70.ImageProcessing70 ip70)
        {
            imageProcessing_edgeFilter = ip70.getEdgeFilter();
            imageProcessing_thresholdFilter = ip70.getThresholdFilter();
            imageProcessing_cleanUpFilter = ip70.getCleanUpFilter();
            imageProcessing_doubleProcessing = ip70.getDoubleImageProcessing();
            imageProcessing_R1 = ip70.getR1();
            imageProcessing_R2 = ip70.getR2();
            imageProcessing_R3 = ip70.getR3();
            imageProcessing_G1 = ip70.getG1();
            imageProcessing_G2 = ip70.getG2();
            imageProcessing_G3 = ip70.getG3();
            imageProcessing_B1 = ip70.getB1();
            imageProcessing_B2 = ip70.getB2();
            imageProcessing_B3 = ip70.getB3();
            return true;
        }

        /// <summary>
        /// Pushes the reduction filter choice, the two cut sizes, the border cut and the look-at
        /// window given by X, Y and the two lengths, then reads them back.
        /// </summary>
        public bool setReductionFilterData(ReductionFilter70.ReductionFilter70 rd70)
        {
            rd70.setReductionFilter(reduction_Filter);
            rd70.setSegmentCut(reduction_SegmentCut);
            rd70.setSizeCut(reduction_SizeCut);
            rd70.setBorderCut(reduction_BorderCut);
            rd70.setLookAtX(reduction_LookAtX);
            rd70.setLookAtY(reduction_LookAtY);
            rd70.setLookAtXLength(reduction_LookAtXLength);
            rd70.setLookAtYLength(reduction_LookAtYLength);
            return getReductionFilterData(rd70);
        }

        /// <summary>
        /// Refreshes all eight reduction fields from rd70. Always returns true.
        /// </summary>
        public bool getReductionFilterData(ReductionFilter70.ReductionFilter70 rd70)
        {
            reduction_Filter = rd70.getReductionFilter();
            reduction_SegmentCut = rd70.getSegmentCut();
            reduction_SizeCut = rd70.getSizeCut();
            reduction_BorderCut = rd70.getBorderCut();
            reduction_LookAtX = rd70.getLookAtX();
            reduction_LookAtY = rd70.getLookAtY();
            reduction_LookAtXLength = rd70.getLookAtXLength();
            reduction_LookAtYLength = rd70.getLookAtYLength();
            return true;
        }

        /// <summary>
        /// The signature stage has a single setting, so the push and the read-back each touch only
        /// signatureFilter.
        /// </summary>
        public bool setSignatureFilterData(ImageSignatureFilter sig70)
        {
            sig70.setSignatureFilter(signatureFilter);
            return getSignatureFilterData(sig70);
        }

        public bool getSignatureFilterData(ImageSignatureFilter sig70)
        {
            signatureFilter = sig70.getSignatureFilter();
            return true;
        }

        /// <summary>
        /// The stored percent field feeds the filter's fault scale, and the cut-off field feeds its
        /// threshold. The read-back maps them the same way in reverse.
        /// </summary>
        public bool setUnsupervisedFilterData(UnsupervisedFilter70.UnsupervisedFilter usf70)
        {
            usf70.setUnsupervisedFilterFaultScale(UnsupervisedFilter_Percent);
            usf70.setUnsupervisedFilterMode(UnsupervisedFilter_Mode);
            usf70.setThreshold(UnsupervisedFilter_CutOff);
            usf70.setUnsupervisedFilterShowFile(UnsupervisedFilter_ShowFile);
            usf70.setBlurring(UnsupervisedFilter_Blurring);
            usf70.setSensitivity(UnsupervisedFilter_Sensitivity);
            usf70.setUseRelativeScore(UnsupervisedFilter_UseRelativeScore);
            return getUnsupervisedFilterData(usf70);
        }

        /// <summary>
        /// Reads each unsupervised setting back from usf70 into the field that
        /// setUnsupervisedFilterData used as its source.
        /// </summary>
        public bool getUnsupervisedFilterData(UnsupervisedFilter70.UnsupervisedFilter usf70)
        {
            UnsupervisedFilter_Percent = usf70.getUnsupervisedFilterFaultScale();
            UnsupervisedFilter_Mode = usf70.getUnsupervisedFilterMode();
            UnsupervisedFilter_CutOff = usf70.getThreshold();
            UnsupervisedFilter_ShowFile = usf70.getUnsupervisedFilterShowFile();
            UnsupervisedFilter_Blurring = usf70.getBlurring();
            UnsupervisedFilter_Sensitivity = usf70.getSensitivity();
            UnsupervisedFilter_UseRelativeScore = usf70.getUseRelativeScore();
            return true;
        }

        /// <summary>
        /// Same pattern as the unsupervised filter, plus the output file type. Percent goes to
        /// fault scale and cut-off goes to threshold.
        /// </summary>
        public bool setBioFilterData(BioFilter70.BioFilter bf70)
        {
            bf70.setBioFilterFaultScale(bioFilter_Percent);
            bf70.setBioFilterMode(bioFilter_Mode);
            bf70.setThreshold(bioFilter_CutOff);
            bf70.setBioOutputType(bioFilter_OutputFileType);
            bf70.setBioFilterShowFile(bioFilter_ShowFile);
            bf70.setBlurring(bioFilter_Blurring);
            bf70.setSensitivity(bioFilter_Sensitivity);
            bf70.setUseRelativeScore(bioFilter_UseRelativeScore);
            return getBioFilterData(bf70);
        }

        /// <summary>
        /// Copies the eight bio filter settings from bf70 back into the stored fields. Always
        /// returns true.
        /// </summary>
        public bool getBioFilterData(BioFilter70.BioFilter bf70)
        {
            bioFilter_Percent = bf70.getBioFilterFaultScale();
            bioFilter_Mode = bf70.getBioFilterMode();
            bioFilter_CutOff = bf70.getThreshold();
            bioFilter_OutputFileType = bf70.getBioOutputType();
            bioFilter_ShowFile = bf70.getBioFilterShowFile();
            bioFilter_Blurring = bf70.getBlurring();
            bioFilter_Sensitivity = bf70.getSensitivity();
            bioFilter_UseRelativeScore = bf70.getUseRelativeScore();
            return true;
        }

        /// <summary>
        /// Besides the settings shared with the bio filter, this also pushes the filter selection,
        /// its size and the show-score value.
        /// </summary>
        public bool setNeuralFilterData(NeuralFilter70.NeuralFilter nf70)
        {
            nf70.setNeuralFilter(neuralFilter);
            nf70.setNeuralFilterFaultScale(neuralFilter_Percent);
            nf70.setNeuralFilterMode(neuralFilter_Mode);
            nf70.setNeuralFilterSize(neuralFilter_Size); 
            nf70.setThreshold(neuralFilter_CutOff);
            nf70.setNeuralOutputType(neuralFilter_OutputFileType);
            nf70.setNeuralFilterShowFile(neuralFilter_ShowFile);
            nf70.setBlurring(neuralFilter_Blurring);
            nf70.setSensitivity(neuralFilter_Sensitivity);
            nf70.setUseRelativeScore(neuralFilter_UseRelativeScore);
            nf70.setNeuralFilterShowScore(neuralFilter_ShowScore);
            return getNeuralFilterData(nf70);
        }

        /// <summary>
        /// Refreshes the neural filter fields from nf70. The use-relative-score field is not read
        /// back here, so it keeps the value that was pushed.
        /// </summary>
        public bool getNeuralFilterData(NeuralFilter70.NeuralFilter nf70)
        {
            neuralFilter = nf70.getNeuralFilter();
            neuralFilter_Percent = nf70.getNeuralFilterFaultScale();
            neuralFilter_Mode = nf70.getNeuralFilterMode();
            neuralFilter_Size = nf70.getNeuralFilterSize();
            neuralFilter_CutOff = nf70.getThreshold();
            neuralFilter_OutputFileType = nf70.getNeuralOutputType();
            neuralFilter_ShowFile = nf70.getNeuralFilterShowFile();
            neuralFilter_Blurring = nf70.getBlurring();
            neuralFilter_Sensitivity = nf70.getSensitivity();
            neuralFilter_ShowScore = nf70.getNeuralFilterShowScore();
            return true;
        }

        /// <summary>
        /// Pushes thirteen net settings. The internal and external weight-cut fields feed the net's
        /// internal and external thresholds.
        /// </summary>
        public bool setNeuralNetData(NeuralNet70.NeuralNet70 nn70)
        {
            nn70.setNeuralNet(neuralNetFilter);
            nn70.setSymmetry(neuralNetFilter_symmetry);
            nn70.setRotationType(neuralNetFilter_rotationType);
            nn70.setTranslationType(neuralNetFilter_translationType);
            nn70.setScalingType(neuralNetFilter_scalingType);
            nn70.setSensitivity(neuralNetFilter_sensitivity);
            nn70.setBlurring(neuralNetFilter_blurring);
            nn70.setInternalThreshold(neuralNetFilter_internalWeightCut);
            nn70.setExternalThreshold(neuralNetFilter_externalWeightCut);
            nn70.setSegmentSize(neuralNetFilter_segmentSize);
            nn70.setImageType(neuralNetFilter_imageType);          
            nn70.setAutoSegment(neuralNetFilter_autoSegment);
            nn70.setNeuralNetMode(neuralNetFilter_neuralNetMode);

            // The blank line above separates the pushes from the read-back, which overwrites these
            // fields with what nn70 reports.
            return getNeuralNetData(nn70);
        }

        /// <summary>
        /// Reads the net settings back from nn70, except fileDisplayType, which is reset to a
        /// constant rather than read.
        /// </summary>
        public bool getNeuralNetData(NeuralNet70.NeuralNet70 nn70)
        {
            neuralNetFilter = nn70.getNeuralNet(); 
            neuralNetFilter_symmetry = nn70.getSymmetry(); 
            neuralNetFilter_rotationType = nn70.getRotationType();
            neuralNetFilter_translationType = nn70.getTranslationType();
            neuralNetFilter_scalingType = nn70.getScalingType();
            neuralNetFilter_sensitivity = nn70.getSensitivity(); 
            neuralNetFilter_blurring = nn70.getBlurring(); 
            neuralNetFilter_internalWeightCut = nn70.getInternalThreshold();
            neuralNetFilter_externalWeightCut = nn70.getExternalThreshold();
            neuralNetFilter_segmentSize = nn70.getSegmentSize();
            neuralNetFilter_imageType = nn70.getImageType();
            // Every call resets fileDisplayType to 0, whatever nn70 holds and whatever value it
            // had before. Callers that need another display type must set it after this get.
            neuralNetFilter_fileDisplayType = 0;
            neuralNetFilter_autoSegment = nn70.getAutoSegment();
            neuralNetFilter_neuralNetMode = nn70.getNeuralNetMode();
            return true;
        }

        public bool setBioFilter2Data()
        {
            return true;
        }

        public bool setNeuralFilter2Data()
        {
            return true;
        }

        public bool setNeuralNet2Data()
        {
            return true;
        }

        /// <summary>
        /// Each stage's fields are written before that stage's set call, because the set methods
        /// read from the fields. A value written after its set call would not reach the filter
        /// until that stage's setter ran again. The stages are configured in order: pre-processing,
        /// image processing, reduction, signature.
        /// </summary>
        public bool setScannedMagazine(ImagePreProcessing70.ImagePreProcessing70 ipre70, ImageProcessing70.ImageProcessing70 ip70, ReductionFilter70.ReductionFilter70 rd70, ImageSignatureFilter sig70)
        {
            // The mask fields are all 0 and the skip settings are all 0. The fixed pixel size
            // fields are not assigned, so ipre70 receives whatever values they already hold.
            imagePreProcessing_BorderCut =3;
            imagePreProcessing_MaskX =0;
            imagePreProcessing_MaskY =0;
            imagePreProcessing_MaskW =0;
            imagePreProcessing_MaskH =0;
            imagePreProcessing_MaskType =0;
            imagePreProcessing_StickShift =4;
            imagePreProcessing_SkipEmptyBorderType =0;
            imagePreProcessing_SkipPercent =0;
            imagePreProcessing_SkipEdgeFilter =0;
            imagePreProcessing_SkipThresholdFilter = 0;
            // The read-back inside this call may replace the literals above with the values ipre70
            // reports.
            setPreProcessingFilterData(ipre70);

            // Only the four filter settings are preset. The R1 through B3 fields keep their
            // current values and are pushed to ip70 unchanged.
            imageProcessing_edgeFilter =2;
            imageProcessing_thresholdFilter =1;
            imageProcessing_cleanUpFilter =2;
            imageProcessing_doubleProcessing =0;
            setImageProcessingFilterData(ip70);

            // The look-at window is all zeros, and only the filter choice and the border cut get
            // non-zero values.
            reduction_Filter =3;
            reduction_SegmentCut =0;
            reduction_SizeCut =0;
            reduction_BorderCut =2;
            reduction_LookAtX =0;
            reduction_LookAtY =0;
            reduction_LookAtXLength =0;
            reduction_LookAtYLength =0;
            setReductionFilterData(rd70);

            // The signature stage gets its own fixed value, then its own push and read-back.
            signatureFilter = 16;
            setSignatureFilterData(sig70);

            // Always returns true, even though each stage's set result is ignored.
            return true;
        }

        /// <summary>
        /// Assigns exactly the same values as setScannedMagazine, in the same order, so the two
        /// presets currently give identical filter state. Editing one preset does not change the
        /// other.
        /// </summary>
        public bool setDocumentDuplication(ImagePreProcessing70.ImagePreProcessing70 ipre70, ImageProcessing70.ImageProcessing70 ip70, ReductionFilter70.ReductionFilter70 rd70, ImageSignatureFilter sig70)
        {
            imagePreProcessing_BorderCut = 3;
            imagePreProcessing_MaskX = 0;
            imagePreProcessing_MaskY = 0;
            imagePreProcessing_MaskW = 0;
            imagePreProcessing_MaskH = 0;
            imagePreProcessing_MaskType = 0;
            imagePreProcessing_StickShift = 4;
            imagePreProcessing_SkipEmptyBorderType = 0;
            imagePreProcessing_SkipPercent = 0;
            imagePreProcessing_SkipEdgeFilter = 0;
            imagePreProcessing_SkipThresholdFilter = 0;
            setPreProcessingFilterData(ipre70);

            imageProcessing_edgeFilter = 2;
            imageProcessing_thresholdFilter = 1;
            imageProcessing_cleanUpFilter = 2;
            imageProcessing_doubleProcessing = 0;
            // As in setScannedMagazine, the R1 through B3 fields are not preset and pass through
            // unchanged.
            setImageProcessingFilterData(ip70);

            reduction_Filter = 3;
            reduction_SegmentCut = 0;
            reduction_SizeCut = 0;
            reduction_BorderCut = 2;
            reduction_LookAtX = 0;
            reduction_LookAtY = 0;
            reduction_LookAtXLength = 0;
            reduction_LookAtYLength = 0;
            setReductionFilterData(rd70);

            signatureFilter = 16;
            // The signature value matches the other preset.
            setSignatureFilterData(sig70);

            return true;
        }

    }
}
