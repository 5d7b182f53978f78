/*
 * Holds one set of applet settings as a bag of public fields with no methods and no validation.
 * The key image and search source are kept as strings. The rest are integer settings in groups:
 * preprocessing, image processing, reduction and several filter families, plus a batch status and
 * a slot for a Results_1N object. Callers read and write the fields directly, so everyone holding
 * a reference to an instance shares its values. A new instance starts from the initializers shown;
 * every int without one starts at 0, and the result slot starts null.
 */
using System;
using Peldador.TransApplet70.Results_1N;

namespace Peldador.TransApplet70.TransAppletParameters
{
    /// <summary>
    /// No constructor is declared, so only the default one exists and it applies the field
    /// initializers; no field is checked against a range or against another field.
    /// </summary>
    public class TransAppletParametersData
    {
        //-- Applet Parameter
        public int executionCode;

        /// <summary>
        /// The path starts as the text "None" and not null. The four segment values are numbers
        /// kept as text, "0" by default, so code that needs them as numbers has to parse them.
        /// </summary>
        public String keyImage_absolutePath = "None";
        public String keyImage_segmentX = "0";
        public String keyImage_segmentY = "0";
        public String keyImage_segmentXlength = "0";
        public String keyImage_segmentYLength = "0";

        /// <summary>
        /// The source type is also numeric text ("0") and the SQL statement starts as "NA"; these
        /// three strings are set independently of each other.
        /// </summary>
        public String searchSource_Name = "None";
        public String searchSource_Type = "0";
        public String searchSource_sqlStatement = "NA";

        //-- Applet Parameter Preset
        public int imagePreProcessing_BorderCut;
        /// <summary>
        /// Mask position and size have no initializer, so a fresh instance describes a zero-width,
        /// zero-height mask at 0,0 until a caller sets them.
        /// </summary>
        public int imagePreProcessing_MaskX;
        public int imagePreProcessing_MaskY;
        public int imagePreProcessing_MaskW;
        public int imagePreProcessing_MaskH;
        public int imagePreProcessing_MaskType;
        public int imagePreProcessing_StickShift;
        public int imagePreProcessing_SkipEmptyBorderType;
        public int imagePreProcessing_SkipPercent;
        public int imagePreProcessing_SkipEdgeFilter;
        public int imagePreProcessing_SkipThresholdFilter;
        public int imagePreProcessing_FixedPixelSizeW;
        public int imagePreProcessing_FixedPixelSizeH;
        /// <summary>
        /// These numbered slots have no initializer and stay 0 unless set.
        /// </summary>
        public int imagePreProcessing_parameter12;
        public int imagePreProcessing_parameter13;
        public int imagePreProcessing_parameter14;
        public int imagePreProcessing_parameter15;

        //-- Image Preocessing Filters
        public int imageProcessing_edgeFilter = 2;
        /// <summary>
        /// With the edge filter above at 2, a new instance starts with edge 2, threshold 1 and
        /// clean-up 2.
        /// </summary>
        public int imageProcessing_thresholdFilter = 1;
        public int imageProcessing_cleanUpFilter = 2;
        
        public int imageProcessing_doubleProcessing;
        /// <summary>
        /// Each colour channel gets the same default triple, 0, 128 and 2, so R, G and B start
        /// identical and change only field by field.
        /// </summary>
        public int imageProcessing_R1;
        public int imageProcessing_R2 = 128;
        public int imageProcessing_R3 = 2;
        public int imageProcessing_G1;
        public int imageProcessing_G2 = 128;
        public int imageProcessing_G3 = 2;
        public int imageProcessing_B1;
        public int imageProcessing_B2 = 128;
        public int imageProcessing_B3 = 2;
        public int imageProcessing_parameter14;
        public int imageProcessing_parameter15;
        public int imageProcessing_parameter16;
        public int imageProcessing_parameter17;
        public int imageProcessing_parameter18;
        public int imageProcessing_parameter19;

        //-- Reduction Filter
        public int reduction_Filter;
        /// <summary>
        /// The look-at window fields all start at 0, like every reduction field here.
        /// </summary>
        public int reduction_SegmentCut;
        public int reduction_SizeCut;
        public int reduction_BorderCut;
        public int reduction_LookAtX;
        public int reduction_LookAtY;
        public int reduction_LookAtXLength;
        public int reduction_LookAtYLength;

        //-- Signature Filter Parameter
        public int signatureFilter;

        //-- Unsupervised Filter Parameter
        public int UnsupervisedFilterFilter;
        /// <summary>
        /// Defaults here are Percent 20, ShowFile 1, Blurring 2, Sensitivity 4 and ShowScore 1,
        /// with the rest 0; the bio block below repeats the same values.
        /// </summary>
        public int UnsupervisedFilter_Mode;
        public int UnsupervisedFilter_Percent = 20;
        public int UnsupervisedFilter_CutOff;
        public int UnsupervisedFilter_OutputFileType;
        public int UnsupervisedFilter_ShowFile = 1;
        public int UnsupervisedFilter_UseRelativeScore;
        public int UnsupervisedFilter_Blurring=2;
        public int UnsupervisedFilter_Sensitivity=4;
        public int UnsupervisedFilter_AutoSegment;
        public int UnsupervisedFilter_ShowScore=1;
        public int UnsupervisedFilter_Parameter12;
        public int UnsupervisedFilter_Parameter13;
        public int UnsupervisedFilter_Parameter14;
        public int UnsupervisedFilter_Parameter15;
        public int UnsupervisedFilter_Parameter16;
        public int UnsupervisedFilter_Parameter17;
        public int UnsupervisedFilter_Parameter18;
        public int UnsupervisedFilter_Parameter19;

        //-- Bio Filter Parameter
        public int bioFilter;
        /// <summary>
        /// The bio block mirrors the unsupervised block field for field, including its numbered
        /// slots 12 to 19.
        /// </summary>
        public int bioFilter_Mode;
        public int bioFilter_Percent=20;
        public int bioFilter_CutOff;
        public int bioFilter_OutputFileType;
        public int bioFilter_ShowFile = 1;
        public int bioFilter_UseRelativeScore;
        public int bioFilter_Blurring=2;
        public int bioFilter_Sensitivity=4;
        public int bioFilter_AutoSegment;
        public int bioFilter_ShowScore = 1;
        public int bioFilter_Parameter12;
        public int bioFilter_Parameter13;
        public int bioFilter_Parameter14;
        public int bioFilter_Parameter15;
        public int bioFilter_Parameter16;
        public int bioFilter_Parameter17;
        public int bioFilter_Parameter18;
        public int bioFilter_Parameter19;

        //-- Neural Filter Parameter
        public int neuralFilter = 2;
        /// <summary>
        /// Unlike the bio and unsupervised switches, neuralFilter above starts at 2. This block
        /// adds Size (default 2), and its numbered slots run from 13 to 25 instead of 12 to 19.
        /// </summary>
        public int neuralFilter_Mode;
        public int neuralFilter_Percent = 20;
        public int neuralFilter_Size = 2;
        public int neuralFilter_CutOff;
        public int neuralFilter_OutputFileType;
        public int neuralFilter_ShowFile = 1;
        public int neuralFilter_UseRelativeScore;
        public int neuralFilter_Blurring=2;
        public int neuralFilter_Sensitivity=4;
        public int neuralFilter_AutoSegment;
        public int neuralFilter_ShowScore=1;
        public int neuralFilter_FilterParameter13;
        public int neuralFilter_FilterParameter14;
        public int neuralFilter_FilterParameter15;
        public int neuralFilter_FilterParameter16;
        public int neuralFilter_FilterParameter17;
        public int neuralFilter_FilterParameter18;
        public int neuralFilter_FilterParameter19;
        public int neuralFilter_FilterParameter20;
        public int neuralFilter_FilterParameter21;
        public int neuralFilter_FilterParameter22;
        public int neuralFilter_FilterParameter23;
        public int neuralFilter_FilterParameter24;
        public int neuralFilter_FilterParameter25;        

        //-- Neural Net Parameter
        public int neuralNetFilter;
        /// <summary>
        /// With the switch above at 0, the net starts with symmetry 3, sensitivity 50, blurring 10,
        /// internal weight cut 100 and image type 1, and every other field 0.
        /// </summary>
        public int neuralNetFilter_symmetry = 3;
        public int neuralNetFilter_sensitivity = 50;
        public int neuralNetFilter_blurring = 10;
        public int neuralNetFilter_rotationType;
        public int neuralNetFilter_translationType;
        public int neuralNetFilter_scalingType;
        public int neuralNetFilter_internalWeightCut = 100;
        public int neuralNetFilter_externalWeightCut;
        public int neuralNetFilter_segmentSize;
        public int neuralNetFilter_imageType = 1;
        public int neuralNetFilter_fileDisplayType;
        public int neuralNetFilter_autoSegment;
        public int neuralNetFilter_neuralNetMode;

        /// <summary>
        /// Numbered slots 15 to 25 have no initializer and start at 0.
        /// </summary>
        public int neuralNetFilter_FilterParameter15;
        public int neuralNetFilter_FilterParameter16;
        public int neuralNetFilter_FilterParameter17;
        public int neuralNetFilter_FilterParameter18;
        public int neuralNetFilter_FilterParameter19;
        public int neuralNetFilter_FilterParameter20;
        public int neuralNetFilter_FilterParameter21;
        public int neuralNetFilter_FilterParameter22;
        public int neuralNetFilter_FilterParameter23;
        public int neuralNetFilter_FilterParameter24;
        public int neuralNetFilter_FilterParameter25;
        
        //-- Extra Filters
        public int bioFilter2 = 0;
        /// <summary>
        /// This second bio set starts Mode at 2, while bioFilter_Mode above starts at 0; Percent is
        /// 20 in both.
        /// </summary>
        public int bioFilter2_Final;
        public int bioFilter2_Percent = 20;
        public int bioFilter2_Mode = 2;
        public int bioFilter2_CutOff;

        /// <summary>
        /// The explicit 0 matches the default an int field would get anyway; Mode 2 and Size 2 set
        /// this second neural set apart from the first one, whose Mode starts at 0.
        /// </summary>
        public int neuralFilter2 = 0;
        public int neuralFilter2_Final;
        public int neuralFilter2_Percent = 20;
        public int neuralFilter2_Mode = 2;
        public int neuralFilter2_Size = 2;
        public int neuralFilter2_CutOff;
        
        public int neuralNet2_Filter = 0;
        /// <summary>
        /// These segment fields are ints, while the key image segment fields are strings, so moving
        /// values between the two needs conversion.
        /// </summary>
        public int neuralNet2_SegmentX;
        public int neuralNet2_SegmentY;
        public int neuralNet2_SegmentXlength;
        public int neuralNet2_SegmentYLength;
        public int neuralNet2_RotationType;
        public int neuralNet2_TranslationType;
        public int neuralNet2_ScalingType;
        public int neuralNet2_ExternalWeightCut;
        public int neuralNet2_SegmentSize;
        public int neuralNet2_Symmetry = 3;
        public int neuralNet2_Sensitivity = 50;
        /// <summary>
        /// Blurring starts at 5 here against 10 in the first net, and NeuralNetMode starts at 2
        /// against 0; symmetry, sensitivity, weight cut and image type match.
        /// </summary>
        public int neuralNet2_Blurring = 5;
        public int neuralNet2_internalWeightCut = 100;
        public int neuralNet2_ImageType = 1;
        public int neuralNet2_NeuralNetMode = 2;
        public int neuralNet2_FileDisplayType;
        public int neuralNet2_AutoSegment;


        //-- extra parameters
        public int batchStatus;
        /// <summary>
        /// The type is named through the imported Results_1N namespace. The field has no
        /// initializer, so it is null on a new instance until a caller assigns it, and readers must
        /// allow for that.
        /// </summary>
        public Results_1N.Results_1N results_1N;
    }
}
