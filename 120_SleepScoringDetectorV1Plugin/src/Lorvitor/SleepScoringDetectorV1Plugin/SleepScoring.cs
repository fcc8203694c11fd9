/*
 * Wraps a native Keras model library through P/Invoke and turns a feature vector into one of five
 * sleep stages. The constructor loads the model from a file and caches its input and output sizes.
 * Predict narrows the doubles to floats, runs the native model, copies outputLen floats back and
 * frees the native buffer. GetPrediction takes the label at the largest output and reports
 * confidence as the gap between the top two outputs. The native model handle is released once, by
 * Dispose or by the finalizer, and StageEntry holds a stage with its confidence.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Lorvitor.ComponentModel;
using Lorvitor.DetectorLibrary;
using Lorvitor.CommonStrings;

namespace Lorvitor.SleepScoringDetectorV1Plugin
{
    #region SleepScoringModel

    public class SleepScoringModel : IDisposable
    {
        private static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly int inputRows;

        private readonly int inputCols;

        private readonly int outputLen;

        private IntPtr modelPtr;
        /// <summary>
        /// GetPrediction maps output index i to labels[i], so output 0 names Wake and output 4
        /// names REM.
        /// </summary>
        readonly string[] labels = { Strings.Stage_Wake, Strings.Stage_N1, Strings.Stage_N2, Strings.Stage_N3, Strings.Stage_REM };

        #region DLL functions definitions

        [DllImport("keras2cpp", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetModel(string path);

        [DllImport("keras2cpp", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DisposeModel(IntPtr modelPtr);

        [DllImport("keras2cpp", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Predict(IntPtr model, float[] features, int cnt);

        [DllImport("keras2cpp", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DisposePrediction(IntPtr prediction);

        [DllImport("keras2cpp", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetInputRows(IntPtr modelPtr);

        [DllImport("keras2cpp", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetInputCols(IntPtr modelPtr);

        [DllImport("keras2cpp", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetOutputLength(IntPtr modelPtr);

        #endregion

        public SleepScoringModel(String modelPath)
        {
            // The existence check throws before any native call is made with the path.
            if (!File.Exists(modelPath))
            {
                throw new FileNotFoundException("Model not found");
            }

            // The sizes are read once here and cached; Predict relies on inputCols and outputLen
            // for every call.
            modelPtr = GetModel(modelPath);
            inputRows = GetInputRows(modelPtr);
            inputCols = GetInputCols(modelPtr);
            outputLen = GetOutputLength(modelPtr);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            // Zeroing the handle after release makes a repeated Dispose, or a later finalizer run,
            // skip the native free.
            if (modelPtr != IntPtr.Zero)
            {
                DisposeModel(modelPtr);
                modelPtr = IntPtr.Zero;
            }

            if (bDisposing)
            {
                // After an explicit Dispose the finalizer has nothing left to do, so it is
                // suppressed.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Releases the native model when Dispose was never called.
        /// </summary>
        ~SleepScoringModel()
        {
            Dispose(false);
        }

        public float[] Predict(double[] features)
        {
            // Only the column count is compared; the same length is passed to the native call as
            // cnt.
            if (features.Length != inputCols)
            {
                throw new ArgumentException("Features length (" + features.Length.ToString() + ") shoud be equal to inputCols (" + inputCols.ToString());
            }
            // The native Predict takes float[], so each value is narrowed to single precision.
            float[] fltFeatures = new float[features.Length];
            for (int i = 0; i < features.Length; i++)
            {
                fltFeatures[i] = (float)features[i];
            }

            IntPtr prediction = Predict(modelPtr, fltFeatures, features.Length);

            float[] resultFeatures = new float[outputLen];
            // The copy has to finish before DisposePrediction frees the native buffer it reads
            // from.
            Marshal.Copy(prediction, resultFeatures, 0, resultFeatures.Length);
            DisposePrediction(prediction);
            prediction = IntPtr.Zero;
            return resultFeatures;
        }

        public Tuple<String, double> GetPrediction(double[] features)
        {
            float[] prediction = this.Predict(features);
            // Array.IndexOf returns the first position of the maximum, so a tie goes to the
            // earlier stage.
            String predClass = this.labels[Array.IndexOf(prediction, prediction.Max())];
            float[] outputOrdered = prediction.OrderByDescending(x => x).ToArray();
            // For example, outputs {0.1, 0.7, 0.15, 0.05, 0.0} give N1 with confidence 0.7 - 0.15
            // = 0.55; at least two outputs are needed.
            double conf = outputOrdered[0] - outputOrdered[1];
            return new Tuple<String, double>(predClass, conf);
        }
    }

    #endregion SleepScoringModel

    #region StageEntry

    public class StageEntry
    {
        private double confidense;

        private String originalStage;

        private String finalStage;

        public StageEntry(String stage, double confidense)
        {
            OriginalStage = stage;
            // FinalStage starts equal to OriginalStage; both have public setters, so they can
            // diverge later.
            FinalStage = stage;
            Confidense = confidense;
        }

        public double Confidense
        {
            get { return confidense; }
            set { confidense = value; }
        }

        public String OriginalStage
        {
            get { return originalStage; }
            set { originalStage = value; }
        }

        public String FinalStage
        {
            get { return finalStage; }
            set { finalStage = value; }
        }
    }

    #endregion StageEntry
}
