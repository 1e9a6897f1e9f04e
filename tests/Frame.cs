using System;
using Solver_FEA_2D;
using Xunit;

namespace Solver_FEA_2D.Tests
{
    /// <summary>
    /// A model on the solver, closed after each test: by default the façade frame of the example,
    /// nodes 1 (0,0,0), 2 (1500,0,0), 3 (0,0,3000), 4 (1500,0,3000), mullions 1: 1-3 and
    /// 2: 2-4, transoms 3: 1-2 and 4: 3-4, all with section 1 and material 1 (N, mm).
    /// </summary>
    public class Frame : IDisposable
    {
        protected readonly Wrapper solver = new Wrapper();
        protected readonly IntPtr model;

        public Frame()
        {
            model = solver.createModel();
        }

        public void Dispose()
        {
            solver.DestroyModel(model);
        }

        protected void addFrame()
        {
            solver.addMaterial(model, 1, 70000, 0.3, 160, 2.7e-5);
            solver.addSection(model, 1, 1500, 1.0e6, 4.0e6, 1.5e6, 5.0e4, 2.5e4, 0);
            solver.addNode(model, 1, 0, 0, 0);
            solver.addNode(model, 2, 1500, 0, 0);
            solver.addNode(model, 3, 0, 0, 3000);
            solver.addNode(model, 4, 1500, 0, 3000);
            solver.addMullion(model, 1, 1, 3, 0);
            solver.addMullion(model, 2, 2, 4, 0);
            solver.addTransom(model, 3, 1, 2, 0);
            solver.addTransom(model, 4, 3, 4, 0);
            for (int bar = 1; bar <= 2; bar++)
            {
                solver.setMullionSection(model, bar, 1);
                solver.setMullionMaterial(model, bar, 1);
                solver.setTransomSection(model, bar + 2, 1);
                solver.setTransomMaterial(model, bar + 2, 1);
            }
        }

        /// <summary>
        /// Asserts that the call throws the SolverException of that code.
        /// </summary>
        protected static void fails(int code, Action call)
        {
            Assert.Equal(SolverErrors.getErrorMsg(code), Assert.Throws<SolverException>(call).getMsg());
        }

        protected static void near(double[] expected, double[] actual, double tolerance = 1e-9)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], tolerance);
        }

        protected double[] localAxes(int bar)
        {
            double[] a = new double[12];
            solver.getLocalCoordSystem(model, bar, ref a[0], ref a[1], ref a[2], ref a[3], ref a[4], ref a[5], ref a[6], ref a[7], ref a[8], ref a[9], ref a[10], ref a[11]);
            return a;
        }
    }
}
