/// <summary>
/// Holds the roots of a quadratic and picks out the first real root greater than zero, returned as
/// a float.
/// </summary>
public class QuadraticSolution
{
	public QuadraticRoot[]  roots;
	public QuadraticSolution(params QuadraticRoot[] roots)
    {
		this.roots = roots;
    }
    public bool TryGetRealPositiveRoot(out float r)
    {
		for (int i = 0; i < roots.Length; i++)
		{
			//get first real positive root
			if (roots[i].isReal && roots[i].realValue > 0)
			{
				r = (float)roots[i].realValue;
				return true;
			}
		}
		// With no real root above zero, r is 0 and the result is false; a root of exactly zero
		// does not qualify.
		r = 0f;
		return false;
	}
}
public class QuadraticRoot
{
	public double realValue;
	public double imagValue;
	public bool isReal;
	public QuadraticRoot(double realValue,bool isReal,double imagValue = 0)
    {
		this.realValue = realValue;
		this.imagValue = imagValue;
		this.isReal = isReal;
    }
}
