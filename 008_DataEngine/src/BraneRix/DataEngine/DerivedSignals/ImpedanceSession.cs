/*
 * Combines two input sessions sample by sample, keeping the larger value of each pair.
 */
using System; 
using BraneRix.ComponentModel; 
using BraneRix.SignalProcessing; 
namespace BraneRix.DataEngine.DerivedSignals { 
public class ImpedanceSession: MultipleInputSession { 
public ImpedanceSession(ISession[] sessions): base (sessions) { 
} 
public override double[] ReadSamples(long index, long length, ReadOptions options) { 
DoubleVector v1 = (DoubleVector)this.GetSessionSamples(0, index, length, options); 
DoubleVector v2 = (DoubleVector)this.GetSessionSamples(1, index, length, options); 
// Only the overlapping length is combined, and the result is written into the first vector in
// place; inputs [1, 5, 4] and [3, 2] give [3, 5, 4].
int count = Math.Min(v1.Length, v2.Length); 
if (count != 0) { 
double[] vector1 = v1.Vector; 
double[] vector2 = v2.Vector; 
unsafe { 
fixed (double* input1 = vector1) { 
fixed (double* input2 = vector2) { 
double* p1 = input1; 
double* p2 = input2; 
while (count-- != 0) { 
*p1 = Math.Max(*p1, *p2++); 
p1++; 
} 
} 
} 
} 
return vector1; 
} 
return v1.Vector; 
} 
} 
} 
