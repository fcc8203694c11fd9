/// <summary>
/// Written from its caller ActivityClassificationPhase: the weights between the scorer's four states (0 wake,
/// 1 active wake, 2 SWS, 3 paradoxical). Each state's score is weighed by the weight from the previous epoch's state
/// to it; a state to itself, and a pair no weight was set for, weighs 1.
/// </summary>
internal sealed class StateWeightMatrix
{
    private const int States = 4;
    private readonly double[,] weights = new double[States, States];

    public StateWeightMatrix()
    {
        for (int from = 0; from < States; from++)
            for (int to = 0; to < States; to++)
                weights[from, to] = 1;
    }

    public void SetWeight(int from, int to, double weight)
    {
        weights[from, to] = weight;
    }

    public void ApplyWeights(int from, ref double[] scores)
    {
        if (scores == null || from < 0 || from >= States)
            return;
        for (int to = 0; to < States && to < scores.Length; to++)
            scores[to] *= weights[from, to];
    }
}
