/*
 * Loads a boosted sleep-stage classifier from a MAT-file stream and scores feature vectors with
 * it. The constructor takes the structure in the file's first variable and reads, for each of the
 * five stages, a class label, a weight row and a cell of learners. predict adds, per stage, each
 * learner's weight times the 0-or-1 result of judgeLeaf. It then returns the label with the
 * highest sum and that sum's margin over the runner-up.
 */
using csmatio.io;
using csmatio.types;
using System;
using System.Text;
using System.IO;

namespace BraneRix.PSGDetectors
{
    public class SleepScoringABModel
    {
        public const int numStages = 5;

        private string[] stage_Classes = new string[numStages];
        private double[][] weight = new double[numStages][];

        private MLCell[] modelsCell = new MLCell[numStages];

        /// <summary>
        /// judgeLeaf reads index 0 and 1 as the two thresholds, 2 as the one-based feature index
        /// and 4 as the parent learner.
        /// </summary>
        string[] fs = { "thresMax", "thresMin", "currIdx", StringResolver.DecryptString(-1696394229), "parent" };


        public SleepScoringABModel(System.IO.Stream stream)
        {
            //Read models file
            MatFileReader mfr = new MatFileReader(stream, new MatFileFilter());
            
            MLStructure mA = mfr.Data[0] as MLStructure;

            for (int i = 0; i < numStages; i++)
            {
                // read the stage_Class into stage_Class list
                MLChar cl = mA["stage_Class", i] as MLChar;
                stage_Classes[i] = cl.GetString(0);

                // read the weights into weights list
                MLDouble mwb = mA["weight", i] as MLDouble;
                // Only the first row of the weight matrix is kept; its j-th entry weights the j-th
                // learner in modelsCell[i].
                weight[i] = mwb.GetArray()[0];

                // read the boosting models into boosting_Models list
                modelsCell[i] = mA["models", i] as MLCell;
            }
        }


        public Tuple<string, double> predict(double[] features)
        {
            //Do predict based on the models and prediction features
            double[] score = new double[numStages];
            
            for (int i = 0; i < numStages; i++)
            {
                score[i] = 0;
                MLCell cell = modelsCell[i];

                for (int j = 0; j < cell.N; j++)
                {
                    MLStructure mL = cell[j] as MLStructure;
                    score[i] += weight[i][j] * judgeLeaf(mL, features);
                }
            }

            double maxScore = double.NegativeInfinity;
            int maxScoreIdx = 0;
            double maxScore2 = double.NegativeInfinity;
            // One pass tracks the best and second-best scores; scores 3, 5, 4 give best 5 at index
            // 1 and second 4, so confidence is 1. On a tie for best the first index wins and
            // confidence is 0.
            for (int k = 0; k < score.Length; k++)
            {
                if (score[k] > maxScore)
                {
                    maxScore2 = maxScore;
                    maxScore = score[k];
                    maxScoreIdx = k;
                }
                else if (score[k] > maxScore2)
                {
                    maxScore2 = score[k];
                }
            }
            
            string stage = stage_Classes[maxScoreIdx];
            double confidence = maxScore - maxScore2;
            return new Tuple<string, double>(stage, confidence);
        }


        private double judgeLeaf(MLStructure mL, double[] features)
        {
            //judge leaf based on the features
            double v = 1;
            
            // The parent learner is judged first, so a learner only fires when every condition on
            // its parent chain holds.
            if (!(mL[fs[4]].IsEmpty))
            {
                var mL_ = mL[fs[4]] as MLStructure;
                v *= judgeLeaf(mL_, features);
            }

            MLDouble mD = mL[fs[2]] as MLDouble;
            // currIdx is one-based, so 1 is subtracted before indexing features.
            int idx = (int)mD.GetArray()[0][0] - 1; // d['currIdx'] - 1

            if (! (mL[fs[0]].IsEmpty)) // d['thresMax'] has value
            {
                MLDouble mDt = mL[fs[0]] as MLDouble;
                double thresMax = mDt.GetArray()[0][0];

                // The feature must be strictly above thresMax, or v becomes 0; since every factor
                // is 0 or 1, the result is always 0 or 1.
                if (features[idx] > thresMax)
                    v = v;
                else
                    v *= 0;
            }

            if (!(mL[fs[1]].IsEmpty)) // d['thresMin'] has value
            {
                MLDouble mDin = mL[fs[1]] as MLDouble;
                double thresMin = mDin.GetArray()[0][0];

                // Likewise the feature must be strictly below thresMin, so a learner with both
                // thresholds fires only inside that open range.
                if (features[idx] < thresMin)
                    v = v;
                else
                    v *= 0;
            }

            return v;
        }
    }
}
