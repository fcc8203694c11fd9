/*
 * Finds the most likely hidden state sequence for a sequence of observation symbols with the
 * Viterbi algorithm, working in natural-log probabilities so scores add instead of multiply. The
 * parameterless constructor builds a fixed 25-state model over five symbols, and the other
 * constructor takes caller-supplied tables. DecodeSequence runs the forward pass and keeps a back
 * pointer for each state and step. It then picks the best final state, follows the pointers
 * backwards, and reports for each step the symbol of its state's group rather than the state's
 * name.
 */
using System;


internal sealed class ViterbiDecoder
{
   string[] states;
   string[] allObservations;
   /// <summary>
   /// Indexed [from, to]; entries are log-probabilities, with negative infinity where a move cannot
   /// happen.
   /// </summary>
   double[,] transitionProbs;
   /// <summary>
   /// Indexed [state, index into allObservations].
   /// </summary>
   double[,] emissionProbs;

   /// <summary>
   /// The arrays are kept as given, so transitions must be sized [states, states] and emissions
   /// [states, observations] for DecodeSequence to index them.
   /// </summary>
   public ViterbiDecoder(string[] stateNames, string[] observations, double[,] transitions, double[,] emissions)
    {
        states = stateNames;
        allObservations = observations;
        transitionProbs = transitions;
        emissionProbs = emissions;

    }

   public ViterbiDecoder()
   {
       // The order of these 25 entries fixes the state indices used by the tables below;
       // DecodeSequence reads only their count.
       states = new string[]
       {
           StringResolver.DecryptString(-1696388438),
           StringResolver.DecryptString(-1696388445),
           StringResolver.DecryptString(-1696388424),
           StringResolver.DecryptString(-1696388402),
           StringResolver.DecryptString(-1696388412),
           StringResolver.DecryptString(-1696388390),
           StringResolver.DecryptString(-1696388397),
           StringResolver.DecryptString(-1696388376),
           StringResolver.DecryptString(-1696388354),
           StringResolver.DecryptString(-1696388364),
           StringResolver.DecryptString(-1696388342),
           StringResolver.DecryptString(-1696388352),
           StringResolver.DecryptString(-1696388330),
           StringResolver.DecryptString(-1696388307),
           StringResolver.DecryptString(-1696388320),
           StringResolver.DecryptString(-1696388297),
           StringResolver.DecryptString(-1696388275),
           StringResolver.DecryptString(-1696388285),
           StringResolver.DecryptString(-1696388266),
           StringResolver.DecryptString(-1696388243),
           StringResolver.DecryptString(-1696388256),
           StringResolver.DecryptString(-1696388234),
           StringResolver.DecryptString(-1696388212),
           StringResolver.DecryptString(-1696388221),
           StringResolver.DecryptString(-1696388202)
       };

       // Symbol order defines each emission column and the symbol that a state group maps back to
       // in DecodeSequence.
       allObservations = new string[]
       {
           StringResolver.DecryptString(-1696388527),
           StringResolver.DecryptString(-1696388468),
           StringResolver.DecryptString(-1696388503),
           StringResolver.DecryptString(-1696388482),
           StringResolver.DecryptString(-1696388489)
       };

       // Each group of five consecutive states shares one row of emission log-probabilities
       double[,] groupEmissions = new double[,] {
           { -0.137209, -3.483731, -3.062731, -2.991255, -7.53362 },
           { -3.076807, -0.197935, -3.209806, -2.381425, -7.28224 },
           { -1.77913, -1.907583, -1.351901, -0.858942, -7.77899 },
           { -3.968283, -3.753855, -3.910214, -0.101357, -3.38079 },
           { -6.646823, -5.799525, -7.745436, -0.879284, -0.54445 } };

       emissionProbs = new double[25, 5];
       for (int state = 0; state < 25; state++)
       {
           for (int observation = 0; observation < 5; observation++)
           {
               // For example, states 10 through 14 all read groupEmissions[2, observation].
               emissionProbs[state, observation] = groupEmissions[state / 5, observation];
           }
       }

       // Transition log-probabilities; every pair not listed below is impossible
       transitionProbs = new double[25, 25];
       for (int from = 0; from < 25; from++)
       {
           for (int to = 0; to < 25; to++)
           {
               // Negating controlInAsleep gives negative infinity, so any score summed through
               // such a cell stays negative infinity and never wins the maximum in DecodeSequence.
               transitionProbs[from, to] = -controlInAsleep;
           }
       }

       // Every pair listed satisfies to % 5 == from / 5, so a state's index / 5 is its own group
       // and its index % 5 is the group of the state before it; e.g. 13 to 17 has 17 % 5 = 2 = 13
       // / 5.
       transitionProbs[0, 0] = -0.080236;
       transitionProbs[0, 5] = -6.786548;
       transitionProbs[0, 10] = -2.663049;
       transitionProbs[0, 15] = -5.0818;
       transitionProbs[0, 20] = -10.475427;

       transitionProbs[1, 0] = -0.620929;
       transitionProbs[1, 5] = -1.938595;
       transitionProbs[1, 10] = -1.16227;
       transitionProbs[1, 15] = -5.137268;

       transitionProbs[2, 0] = -0.687135;
       transitionProbs[2, 5] = -6.902743;
       transitionProbs[2, 10] = -0.808045;
       transitionProbs[2, 15] = -2.99072;

       transitionProbs[3, 0] = -0.779317;
       transitionProbs[3, 5] = -7.817223;
       transitionProbs[3, 10] = -0.919518;
       transitionProbs[3, 15] = -1.953592;
       transitionProbs[3, 20] = -7.817223;

       transitionProbs[4, 0] = -0.726373;
       transitionProbs[4, 10] = -1.663142;
       transitionProbs[4, 15] = -1.223775;
       transitionProbs[4, 20] = -3.421;

       transitionProbs[5, 1] = -3.850148;
       transitionProbs[5, 6] = -0.036105;
       transitionProbs[5, 11] = -4.94876;
       transitionProbs[5, 16] = -4.94876;

       transitionProbs[6, 1] = -3.829026;
       transitionProbs[6, 6] = -0.044535;
       transitionProbs[6, 11] = -4.547528;
       transitionProbs[6, 16] = -4.491713;
       transitionProbs[6, 21] = -10.349647;

       transitionProbs[7, 1] = -4.102643;
       transitionProbs[7, 6] = -0.089268;
       transitionProbs[7, 11] = -2.949964;
       transitionProbs[7, 16] = -4.102643;

       transitionProbs[8, 1] = -4.236175;
       transitionProbs[8, 6] = -0.070618;
       transitionProbs[8, 11] = -4.042019;
       transitionProbs[8, 16] = -3.319884;

       transitionProbs[9, 6] = -0.182322;
       transitionProbs[9, 16] = -1.791759;

       transitionProbs[10, 2] = -1.753729;
       transitionProbs[10, 7] = -4.500245;
       transitionProbs[10, 12] = -0.651768;
       transitionProbs[10, 17] = -1.221991;

       transitionProbs[11, 2] = -3.82592;
       transitionProbs[11, 7] = -1.973536;
       transitionProbs[11, 12] = -0.511734;
       transitionProbs[11, 17] = -1.428025;

       transitionProbs[12, 2] = -2.489171;
       transitionProbs[12, 7] = -3.901441;
       transitionProbs[12, 12] = -0.589955;
       transitionProbs[12, 17] = -1.071893;
       transitionProbs[12, 22] = -9.243775;

       transitionProbs[13, 2] = -2.925329;
       transitionProbs[13, 7] = -4.808896;
       transitionProbs[13, 12] = -1.165255;
       transitionProbs[13, 17] = -0.468342;
       transitionProbs[13, 22] = -8.066992;

       transitionProbs[14, 12] = -1.268511;
       transitionProbs[14, 17] = -0.374693;
       transitionProbs[14, 22] = -3.465736;

       transitionProbs[15, 3] = -1.926679;
       transitionProbs[15, 8] = -6.580639;
       transitionProbs[15, 13] = -1.898508;
       transitionProbs[15, 18] = -0.354102;
       transitionProbs[15, 23] = -6.580639;

       transitionProbs[16, 3] = -3.776585;
       transitionProbs[16, 8] = -1.846675;
       transitionProbs[16, 13] = -1.725314;
       transitionProbs[16, 18] = -0.444381;

       transitionProbs[17, 3] = -2.973086;
       transitionProbs[17, 8] = -4.275999;
       transitionProbs[17, 13] = -1.543191;
       transitionProbs[17, 18] = -0.327066;
       transitionProbs[17, 23] = -8.411166;

       transitionProbs[18, 3] = -3.945033;
       transitionProbs[18, 8] = -4.840019;
       transitionProbs[18, 13] = -3.141365;
       transitionProbs[18, 18] = -0.084867;
       transitionProbs[18, 23] = -4.520397;

       transitionProbs[19, 3] = -2.951366;
       transitionProbs[19, 8] = -6.228511;
       transitionProbs[19, 13] = -3.625821;
       transitionProbs[19, 18] = -0.224624;
       transitionProbs[19, 23] = -2.117637;

       transitionProbs[20, 19] = -1.252763;
       transitionProbs[20, 24] = -0.33647;

       // Log 0 is probability 1, so state 21 can only move to state 9.
       transitionProbs[21, 9] = 0;

       transitionProbs[22, 14] = -1.386294;
       transitionProbs[22, 19] = -1.386294;
       transitionProbs[22, 24] = -0.69314;

       transitionProbs[23, 4] = -4.888677;
       transitionProbs[23, 14] = -5.294142;
       transitionProbs[23, 19] = -1.433412;
       transitionProbs[23, 24] = -0.28907;

       transitionProbs[24, 4] = -4.885341;
       transitionProbs[24, 9] = -8.25951;
       transitionProbs[24, 14] = -6.650072;
       transitionProbs[24, 19] = -3.281398;
       transitionProbs[24, 24] = -0.04781;
   }

   const double controlInAsleep = double.PositiveInfinity;


   /// <summary>
   /// Each element of observationsOfInterest must appear in allObservations; an unknown symbol
   /// makes IndexOf return -1, and the emission lookup then throws IndexOutOfRangeException.
   /// </summary>
   public string[] DecodeSequence(string[] observationsOfInterest)
   {
       string[] computedStates = new string[observationsOfInterest.Length];

       // Despite the names, newProb holds the previous step's scores and oldProb receives the
       // current step's, which are copied across at the end of each step.
       double[] oldProb;
       double[] newProb;

       // prevState[s, i] is the best predecessor of state s at step i; column 0 refers to the
       // start distribution, and the backtrack never reads it.
       int[,] prevState = new int[states.Length, observationsOfInterest.Length];

       oldProb = new double[states.Length];
       newProb = new double[states.Length];

       // The start distribution is log 1 for state 0 and log 0 for the rest, so with the default
       // model the first step can only reach 0, 5, 10, 15 or 20.
       oldProb[0] = 0;
       newProb[0] = 0;

       for (int k = 1; k < states.Length; k++)
       {
           oldProb[k] = Double.NegativeInfinity;
           newProb[k] = Double.NegativeInfinity;
       }

       double sumTransNEmission;
       int marker;
       double sumInFunction;

       for (int i = 0; i < observationsOfInterest.Length; i++)
       {
           for (int state = 0; state < states.Length; state++)
           {
               // Stays -1 when no predecessor has a finite score, meaning the state cannot be
               // reached at this step.
               marker = -1;
               sumInFunction = Double.NegativeInfinity;

               for (int oldState = 0; oldState < states.Length; oldState++)
               {
                   sumTransNEmission = newProb[oldState] + transitionProbs[oldState, state];
                   // The strict comparison keeps the lowest-index predecessor on ties.
                   if (sumTransNEmission > sumInFunction)
                   {
                       sumInFunction = sumTransNEmission;
                       marker = oldState;
                   }
               }
               prevState[state, i] = marker;

               int obd = System.Array.IndexOf(allObservations, observationsOfInterest[i]);
               // With the default model at i = 0 only state 0 is finite, so state 10 gets 0 +
               // (-2.663049), plus -0.858942 if the symbol is allObservations[3], for -3.521991.
               oldProb[state] = emissionProbs[state, obd] + sumInFunction;
          }

           // Keeping the buffers separate means every state in the next step reads this step's
           // scores, not ones already overwritten.
           System.Array.Copy(oldProb, newProb, oldProb.Length);
       }

       int[] path = new int[observationsOfInterest.Length];
       double probOfState = Double.NegativeInfinity;


       //Best end state
       for ( int state = 0; state < states.Length; state++)
       {
           // The strict > picks the lowest index among equal best scores.
           if (oldProb[state] > probOfState)
           {
               path[path.Length - 1] = state;
               probOfState = oldProb[state];
           }
       }


       //Backtrack to find single best path
       for (int i = observationsOfInterest.Length - 2; i >= 0; i--)
       {
           // Each earlier state is the stored predecessor of the state chosen one step later.
           path[i] = prevState[path[i + 1], i + 1];
       }

       //Transform indexes in path into observation symbols
       computedStates = new string[observationsOfInterest.Length];

       for (int i = 0; i < observationsOfInterest.Length; i++)
       {
           // State indices map onto the five symbols by division, so state 13 gives
           // allObservations[2].
           computedStates[i] = allObservations[path[i] / allObservations.Length];
       }

      return computedStates;

   }
}
