/*
 * Holds one fixed sleep stage model: 25 feature names, 5 stage names, a 25 by 5 bias table and a
 * 25 by 25 weight table. These come either from the caller or from the built-in set in the
 * parameterless constructor. Both constructors store the arrays as given, copying nothing and
 * checking no dimensions, so callers of the first one must supply consistent shapes themselves. In
 * the built-in set the rows fall into five blocks of five: block k covers rows 5k to 5k+4, all its
 * bias rows are identical, and its weights are finite only in columns whose index leaves remainder
 * k when divided by five.
 */
using System;

internal sealed class SleepStageModelParameters
{
    /// <summary>
    /// In the built-in set, featuresNames has 25 entries and stageNames has 5, matching the bias
    /// table's row and column counts.
    /// </summary>
    string[] featuresNames, stageNames;
    /// <summary>
    /// Rectangular array indexed [row, column]; the built-in table is 25 by 25 and mostly
    /// NegativeInfinity.
    /// </summary>
    double[,] weights;
    /// <summary>
    /// Rectangular array indexed [row, column]; the built-in table has 25 rows of 5 values.
    /// </summary>
    double[,] biases;
    string[] outputNames;

    /// <summary>
    /// The arrays are kept by reference, so later changes the caller makes to them show through
    /// this instance.
    /// </summary>
    public SleepStageModelParameters(string[] featuresNames, string[] stageNames,
            double[,] weights, double[,] biases)
    {
        this.featuresNames = featuresNames;
        this.stageNames = stageNames;
        this.weights = weights;
        this.biases = biases;
    }

    public SleepStageModelParameters()
    {
        // Exactly 25 names, the same count as the rows of both tables and the columns of weights;
        // adding or removing one without resizing the tables breaks that match.
        featuresNames = new string[] {
            "nSp/nSp", "e0.50-4.50/nSp", "e5.50-8.50/nSp", "e8.50-16.50/nSp",
            "e17.50-29.50/nSp", "e30.50-33.50/nSp", "e34.50-39.50/nSp", "e40.50-42.50/nSp",
            "e43.50-49.50/nSp", "densP/MC40G", "envar/envar", "e0.50-4.50/envar",
            "e5.50-8.50/envar", "e8.50-16.50/envar", "e17.50-29.50/envar", "e30.50-33.50/envar",
            "e34.50-39.50/envar", "e40.50-42.50/envar", "e43.50-49.50/envar", "envar/MC20",
            "envar/MC60", "e0.50-4.50/MC20", "e5.50-8.50/MC20", "e8.50-16.50/MC20",
            "e17.50-29.50/MC20",
        };

        // Five labels, one per bias column; they are the same labels StageScoringPhase uses as
        // keys in its marker map, with "R" mapped there to the REM marker.
        stageNames = new string[] { "Wake", "R", "N1", "N2", "N3", };

        // Rows 0 to 4, 5 to 9, 10 to 14, 15 to 19 and 20 to 24 each repeat a single five-value
        // row, e.g. row 7 equals row 5 and starts -2.509243413, -0.299987224; editing one row of a
        // block alone breaks that repetition.
        biases = new double[,]
        {
            {-0.169180005,-3.079976668,-3.092841015,-2.757021804,-7.094857059},
            {-0.169180005,-3.079976668,-3.092841015,-2.757021804,-7.094857059},
            {-0.169180005,-3.079976668,-3.092841015,-2.757021804,-7.094857059},
            {-0.169180005,-3.079976668,-3.092841015,-2.757021804,-7.094857059},
            {-0.169180005,-3.079976668,-3.092841015,-2.757021804,-7.094857059},
            {-2.509243413,-0.299987224,-3.043462835,-2.054131306,-6.23029215},
            {-2.509243413,-0.299987224,-3.043462835,-2.054131306,-6.23029215},
            {-2.509243413,-0.299987224,-3.043462835,-2.054131306,-6.23029215},
            {-2.509243413,-0.299987224,-3.043462835,-2.054131306,-6.23029215},
            {-2.509243413,-0.299987224,-3.043462835,-2.054131306,-6.23029215},
            {-1.661718061,-1.562633983,-1.659189615,-0.893856015,-6.696142218},
            {-1.661718061,-1.562633983,-1.659189615,-0.893856015,-6.696142218},
            {-1.661718061,-1.562633983,-1.659189615,-0.893856015,-6.696142218},
            {-1.661718061,-1.562633983,-1.659189615,-0.893856015,-6.696142218},
            {-1.661718061,-1.562633983,-1.659189615,-0.893856015,-6.696142218},
            {-3.759943189,-3.570461992,-4.246132605,-0.111785078,-3.218472052},
            {-3.759943189,-3.570461992,-4.246132605,-0.111785078,-3.218472052},
            {-3.759943189,-3.570461992,-4.246132605,-0.111785078,-3.218472052},
            {-3.759943189,-3.570461992,-4.246132605,-0.111785078,-3.218472052},
            {-3.759943189,-3.570461992,-4.246132605,-0.111785078,-3.218472052},
            {-5.40078239,-5.344429453,-7.843129425,-1.035931401,-0.453462533},
            {-5.40078239,-5.344429453,-7.843129425,-1.035931401,-0.453462533},
            {-5.40078239,-5.344429453,-7.843129425,-1.035931401,-0.453462533},
            {-5.40078239,-5.344429453,-7.843129425,-1.035931401,-0.453462533},
            {-5.40078239,-5.344429453,-7.843129425,-1.035931401,-0.453462533}
        };

        // Row r has finite values only in columns c where c % 5 equals r / 5 in integer division.
        // For example, row 7 is in block 1 and has finite values at columns 1, 6, 11 and 16, while
        // column 21 stays NegativeInfinity. Row 21 has a single finite entry, 0, at column 9.
        // Arithmetic on these values follows IEEE rules: adding any finite number to
        // NegativeInfinity leaves NegativeInfinity, adding PositiveInfinity gives NaN, and
        // multiplying it by 0 gives NaN.
        weights = new double[,] {
            {-0.080590346,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-6.78742212,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-2.658273635,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-5.082674027,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-10.47630157,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {-0.617161274,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.942990439,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.166665752,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-5.141663557,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {-0.688650545,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-6.906254153,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.807056906,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-2.984280817,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {-0.779212793,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-7.823245691,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.917492414,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.959614515,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-7.823245691,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {-0.712691777,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.676129287,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.236762627,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.433987204,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,-3.850147602,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.036105005,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.94875989,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.94875989,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,-3.827971786,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.04448221,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.550883068,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.495068289,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-10.35300144,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,-4.102643365,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.089267865,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-2.949963855,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.102643365,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,-4.239269139,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.070391525,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.045113124,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.322978407,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.182321557,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.791759469,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,-1.754356044,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.505891357,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.651165183,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.222477011,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,-3.825920306,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.973536215,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.511734302,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.428025034,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,-2.490414708,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.905012846,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.591261907,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.069269634,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-9.247347098,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,-2.928975551,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.815462279,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.167304664,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.466922826,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-8.073558817,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.268511325,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.374693449,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.465735903,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.928064789,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-6.582025139,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.899893912,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.353514135,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-6.582025139,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.776585035,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.846675227,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.72531437,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.444380524,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-2.962604074,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.282758633,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.545797088,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.326910148,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-8.41792519,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.946325734,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.840085408,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.137784727,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.085083348,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.514094098,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-2.923161581,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-6.237347585,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.563198936,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.227306653,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-2.126473721,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.252762968,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.336472237,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,0,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.386294361,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.386294361,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.693147181,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.792479284,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-5.303304908,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-1.442575197,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.287129434,},
            {Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-4.883317147,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-8.264311822,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-6.654873909,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-3.273879235,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,Double.NegativeInfinity,-0.048115621,}
        };
    }
}
