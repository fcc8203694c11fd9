using System;

/// <summary>
/// Decodes a sequence of stage labels with Viterbi over 25 hidden states, all in natural-log space,
/// so probabilities add instead of multiply and stay clear of underflow.
/// </summary>
sealed class StageSequenceCorrector
{
    #region Fields
    string[] stateNames;
    string[] stageNames;
    double[,] transitionMatrix;
    double[,] emissionMatrix;

    /// <summary>
    /// Each Decode call replaces this field, and the array returned is this same field.
    /// </summary>
    string[] decodedSequence;

    /// <summary>
    /// Lets the tables below write an impossible log-probability as -inf.
    /// </summary>
    static double inf = double.PositiveInfinity;
    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the StageSequenceCorrector class.
    /// </summary>
    /// <param name="states">A set of states.</param>
    /// <param name="observations">A set of observations.</param>
    /// <param name="A">Transition matrix for the states and symbols</param>
    /// <param name="B">Observation matrix for the states and symbols</param>
    public StageSequenceCorrector(string[] states, string[] observations, double[,] A, double[,] B)
    {
        // The arrays are stored as given, not copied. A must be K×K and B must be K×M, where K is
        // states.Length and M is observations.Length, and both must hold log-probabilities.
        this.stateNames = states;
        this.stageNames = observations;
        this.transitionMatrix = A;
        this.emissionMatrix = B;
    }

    public StageSequenceCorrector()
    {
        stateNames = new string[]{"S", "E", "M", "R", "W", "N1", "N2", "N3", "ART", "ARO", "ARE",
        "ARM", "ARR", "ARW", "ARN1", "ARN2", "ARN3", "AWO", "AWE", "AWM", "AWR", "AWW", "AWN1",
        "AWN2", "AWN3"};
        stageNames = new string[] { "Stage_0", "Stage_1", "Stage_2", "Stage_3", "Stage_4" };
        // Rows are hidden states and columns are Stage_0..Stage_4. Each block of five consecutive
        // rows is identical. For example, row 0 gives Stage_0 a probability of exp(-0.169) ≈
        // 0.845.
        emissionMatrix = new double[,] { { -0.169180005, -3.079976668, -3.092841015, -2.757021804, -7.094857059 },
        { -0.169180005,-3.079976668, -3.092841015,-2.757021804 , -7.094857059},
        { -0.169180005, -3.079976668, -3.092841015,-2.757021804 , -7.094857059},
        { -0.169180005, -3.079976668, -3.092841015,-2.757021804 , -7.094857059},
        { -0.169180005, -3.079976668, -3.092841015,-2.757021804 , -7.094857059},
        { -2.509243413, -0.299987224, -3.043462835, -2.054131306, -6.23029215},
        { -2.509243413, -0.299987224, -3.043462835, -2.054131306, -6.23029215},
        { -2.509243413, -0.299987224, -3.043462835, -2.054131306, -6.23029215},
        { -2.509243413, -0.299987224, -3.043462835, -2.054131306, -6.23029215},
        { -2.509243413, -0.299987224, -3.043462835, -2.054131306, -6.23029215},
        { -1.661718061, -1.562633983, -1.659189615 , -0.893856015, -6.696142218},
        { -1.661718061, -1.562633983, -1.659189615 , -0.893856015, -6.696142218},
        { -1.661718061, -1.562633983, -1.659189615 , -0.893856015, -6.696142218},
        { -1.661718061, -1.562633983, -1.659189615 , -0.893856015, -6.696142218},
        { -1.661718061, -1.562633983, -1.659189615 , -0.893856015, -6.696142218},
        { -3.759943189,  -3.570461992 , -4.246132605, -0.111785078, -3.218472052},
        { -3.759943189,  -3.570461992 , -4.246132605, -0.111785078, -3.218472052},
        { -3.759943189,  -3.570461992 , -4.246132605, -0.111785078, -3.218472052},
        { -3.759943189,  -3.570461992 , -4.246132605, -0.111785078, -3.218472052},
        { -3.759943189,  -3.570461992 , -4.246132605, -0.111785078, -3.218472052},
        { -5.40078239, -5.344429453,-7.843129425, -1.035931401 , -0.453462533},
        { -5.40078239, -5.344429453,-7.843129425, -1.035931401 , -0.453462533},
        { -5.40078239, -5.344429453,-7.843129425, -1.035931401 , -0.453462533},
        { -5.40078239, -5.344429453,-7.843129425, -1.035931401 , -0.453462533},
        { -5.40078239, -5.344429453,-7.843129425, -1.035931401 , -0.453462533} };


        // The row is the previous state and the column is the next state. A -inf entry forbids
        // that move. Row 21 has a single 0, which means a certain move to state 9.
        transitionMatrix = new double[,] { { -0.080590346,-inf,-inf,-inf,-inf,-6.78742212,-inf,-inf,-inf,-inf,-2.658273635,-inf,-inf,-inf,-inf,-5.082674027,-inf,-inf,-inf,-inf,-10.47630157,-inf,-inf,-inf,-inf},
            {-0.617161274,-inf,-inf,-inf,-inf,-1.942990439,-inf,-inf,-inf,-inf,-1.166665752,-inf,-inf,-inf,-inf,-5.141663557,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-0.688650545,-inf,-inf,-inf,-inf,-6.906254153,-inf,-inf,-inf,-inf,-0.807056906,-inf,-inf,-inf,-inf,-2.984280817,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-0.779212793,-inf,-inf,-inf,-inf,-7.823245691,-inf,-inf,-inf,-inf,-0.917492414,-inf,-inf,-inf,-inf,-1.959614515,-inf,-inf,-inf,-inf,-7.823245691,-inf,-inf,-inf,-inf},
            {-0.712691777,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-1.676129287,-inf,-inf,-inf,-inf,-1.236762627,-inf,-inf,-inf,-inf,-3.433987204,-inf,-inf,-inf,-inf},
            {-inf,-3.850147602,-inf,-inf,-inf,-inf,-0.036105005,-inf,-inf,-inf,-inf,-4.94875989,-inf,-inf,-inf,-inf,-4.94875989,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-inf,-3.827971786,-inf,-inf,-inf,-inf,-0.04448221,-inf,-inf,-inf,-inf,-4.550883068,-inf,-inf,-inf,-inf,-4.495068289,-inf,-inf,-inf,-inf,-10.35300144,-inf,-inf,-inf},
            {-inf,-4.102643365,-inf,-inf,-inf,-inf,-0.089267865,-inf,-inf,-inf,-inf,-2.949963855,-inf,-inf,-inf,-inf,-4.102643365,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-inf,-4.239269139,-inf,-inf,-inf,-inf,-0.070391525,-inf,-inf,-inf,-inf,-4.045113124,-inf,-inf,-inf,-inf,-3.322978407,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-inf,-inf,-inf,-inf,-inf,-inf,-0.182321557,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-1.791759469,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-inf,-inf,-1.754356044,-inf,-inf,-inf,-inf,-4.505891357,-inf,-inf,-inf,-inf,-0.651165183,-inf,-inf,-inf,-inf,-1.222477011,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-inf,-inf,-3.825920306,-inf,-inf,-inf,-inf,-1.973536215,-inf,-inf,-inf,-inf,-0.511734302,-inf,-inf,-inf,-inf,-1.428025034,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-inf,-inf,-2.490414708,-inf,-inf,-inf,-inf,-3.905012846,-inf,-inf,-inf,-inf,-0.591261907,-inf,-inf,-inf,-inf,-1.069269634,-inf,-inf,-inf,-inf,-9.247347098,-inf,-inf},
            {-inf,-inf,-2.928975551,-inf,-inf,-inf,-inf,-4.815462279,-inf,-inf,-inf,-inf,-1.167304664,-inf,-inf,-inf,-inf,-0.466922826,-inf,-inf,-inf,-inf,-8.073558817,-inf,-inf},
            {-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-1.268511325,-inf,-inf,-inf,-inf,-0.374693449,-inf,-inf,-inf,-inf,-3.465735903,-inf,-inf},
            {-inf,-inf,-inf,-1.928064789,-inf,-inf,-inf,-inf,-6.582025139,-inf,-inf,-inf,-inf,-1.899893912,-inf,-inf,-inf,-inf,-0.353514135,-inf,-inf,-inf,-inf,-6.582025139,-inf},
            {-inf,-inf,-inf,-3.776585035,-inf,-inf,-inf,-inf,-1.846675227,-inf,-inf,-inf,-inf,-1.72531437,-inf,-inf,-inf,-inf,-0.444380524,-inf,-inf,-inf,-inf,-inf,-inf},
            {-inf,-inf,-inf,-2.962604074,-inf,-inf,-inf,-inf,-4.282758633,-inf,-inf,-inf,-inf,-1.545797088,-inf,-inf,-inf,-inf,-0.326910148,-inf,-inf,-inf,-inf,-8.41792519,-inf},
            {-inf,-inf,-inf,-3.946325734,-inf,-inf,-inf,-inf,-4.840085408,-inf,-inf,-inf,-inf,-3.137784727,-inf,-inf,-inf,-inf,-0.085083348,-inf,-inf,-inf,-inf,-4.514094098,-inf},
            {-inf,-inf,-inf,-2.923161581,-inf,-inf,-inf,-inf,-6.237347585,-inf,-inf,-inf,-inf,-3.563198936,-inf,-inf,-inf,-inf,-0.227306653,-inf,-inf,-inf,-inf,-2.126473721,-inf},
            {-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-1.252762968,-inf,-inf,-inf,-inf,-0.336472237},
            {-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,0,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf},
            {-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-1.386294361,-inf,-inf,-inf,-inf,-1.386294361,-inf,-inf,-inf,-inf,-0.693147181},
            {-inf,-inf,-inf,-inf,-4.792479284,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-inf,-5.303304908,-inf,-inf,-inf,-inf,-1.442575197,-inf,-inf,-inf,-inf,-0.287129434},
            {-inf,-inf,-inf,-inf,-4.883317147,-inf,-inf,-inf,-inf,-8.264311822,-inf,-inf,-inf,-inf,-6.654873909,-inf,-inf,-inf,-inf,-3.273879235,-inf,-inf,-inf,-inf,-0.048115621} };
    }

    #endregion

    #region Decoding

    /// <summary>
    /// Performs state recognition on an observation sequence.
    /// </summary>
    /// <param name="observations">A sequence of observations.</param>
    /// <returns>A sequence of stage labels.</returns>
    /// <remarks>
    /// The method uses the Viterbi algorithm for decoding.
    /// </remarks>
    public string[] Decode(string[] observations)
    {

        // Sequence of states for observation (initialize as null, exported filled in the end) 
        decodedSequence = new string[observations.Length];

        // 1. Initialization  
        double[] p = new double[stateNames.Length];
        // Viterbi needs two arrays because p is overwritten for time t while old must still hold
        // the scores from t-1.
        double[] old = new double[stateNames.Length];

        // The chain always starts in state 0. At t = 0 the recursion applies a transition out of
        // state 0 before the first emission, so the first epoch is scored as a step from state 0.
        p[0] = 0; // Log - Probability of Stage-0 = 0, Pr = 1 
        old[0] = 0; // Log - Probability of Stage-0 = 0, Pr = 1 

        // Log - Probability of any other Stage as Initial stage = -Inf, Pr = exp(-Inf) = 0. 
        for (int i = 1; i < stateNames.Length; i++)
        {
            p[i] = double.NegativeInfinity;
            old[i] = double.NegativeInfinity;
        }

        // Pr(Stae Event | Previous State) matrix Pr(x_i|x_i-1) over previous observation, 
        // matrix have dim: K number of states x T sequence length  
        int[,] psi = new int[stateNames.Length, observations.Length];

        // The task of this inner for loop is to find the state which maximizes Pr(x_i) = Pr(x_i|x_i-1) x Pr(x_i-1). 
        // Because it may be desirable to calculate with very small numbers, the calculation is performed by summing logarithms, instead of multiplying probabilities. 
        // Pr(Event Observation|Event State) = Pr(S_i | E_i)  

        // 1. Recursion - all columns (observations).
        for (int t = 0; t < observations.Length; t++)
        {
            for (int i = 0; i < stateNames.Length; i++)
            {
                double PsiMax2 = double.NegativeInfinity;
                // If no predecessor can reach state i (every sum is -inf), -1 is stored here.
                // Backtracking through that state would then index psi with -1 and throw.
                int idxPisMAX2 = -1;
                for (int j = 0; j < stateNames.Length; j++)
                {
                    // This is the log of Pr(prev) × Pr(i | prev). The strict > keeps the lowest j
                    // when scores tie.
                    double Psitemp = old[j] + transitionMatrix[j, i];
                    if (Psitemp > PsiMax2)
                    {
                        PsiMax2 = Psitemp;
                        idxPisMAX2 = j;
                    }
                }
                psi[i, t] = idxPisMAX2;

                // IndexOf returns -1 for a label not in stageNames, and the indexer on the next
                // line then throws IndexOutOfRangeException. Labels must match exactly, including
                // case.
                int obs2 = System.Array.IndexOf(stageNames, observations[t]); // find index of t-th observation 
                // The emission and transition scores are summed here, so the result stays a
                // log-probability.
                p[i] = emissionMatrix[i, obs2] + PsiMax2;
            }
            // Remember the maximum values for the next time step 
            System.Array.Copy(p, old, p.Length);
        }


        // 2. Termination 
        int[] idxMax = new int[observations.Length];  // last t-th observation maximizing state index 

        // An empty input reaches this loop with p[0] = 0. The write to idxMax[-1] then throws, so
        // at least one observation is required.
        double pMax = double.NegativeInfinity; // p last maximized value 
        for (int i = 0; i < stateNames.Length; i++)
        {
            // The strict > keeps the first state among ties.
            if (p[i] > pMax)
            {
                idxMax[observations.Length - 1] = i; // save index of maximized state 
                pMax = p[i]; // save maximized value to compare with next state 
            }
        }

        // 3. Path Back Calculation
        for (int i = observations.Length - 2; i >= 0; i--)
        {
            // Follows the stored best predecessor back one step. psi[.., t] links time t to time
            // t-1, so column 0 is never read.
            idxMax[i] = psi[idxMax[i + 1], i + 1]; // save index of maximized state 
        }


        // Stage labels for the decoded states 
        decodedSequence = new string[observations.Length];
        for (int t = 0; t < observations.Length; t++)
        {
            // The hidden states form equal consecutive blocks, one per stage, and a state is labelled
            // by its block. For example, with 25 states and 5 stages, state 7 gives 7 * 5 / 25 = 1,
            // which is "Stage_1".
            decodedSequence[t] = stageNames[idxMax[t] * stageNames.Length / stateNames.Length];
        }

        return decodedSequence; // return vector of stage labels 

    }


    #endregion

}
