// Stand-in for Algorithm.LEquations of the outside numerical library: the linear system A x = b.
namespace Algorithm
{
    public class LEquations
    {
        readonly Matrix a, b;

        public LEquations(Matrix a, Matrix b)
        {
            this.a = a;
            this.b = b;
        }

        /// <summary>
        /// The least-squares solution of minimum norm, x = A⁺ b, through the generalised inverse A⁺
        /// (returned in <paramref name="inverse"/>, its factors in <paramref name="u"/> and <paramref name="v"/>).
        /// </summary>
        public bool GetRootsetGinv(Matrix x, Matrix inverse, Matrix u, Matrix v, double eps)
        {
            if (!new Matrix(a).InvertUV(inverse, u, v, eps))
                return false;
            x.SetFrom((inverse * b).ToMathNet());
            return true;
        }
    }
}
