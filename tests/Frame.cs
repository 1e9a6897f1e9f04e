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
        protected static readonly bool[] fixedAll = { true, true, true, true, true, true };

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
        /// The frame with fixed mullion feet (support 1) and its tops held along Y.
        /// </summary>
        protected void addHeldFrame()
        {
            addFrame();
            support(1, 1, fixedAll);
            solver.setSupport(model, 2, 1);
            solver.addWindLoadSupport(model, 3, 0, 0, 90);
            solver.addWindLoadSupport(model, 4, 0, 0, 90);
        }

        /// <summary>
        /// Bar 1 from node 1 (0,0,0) to node 2 (L,0,0), with section 1 and material 1 of the frame.
        /// </summary>
        protected void addBeam(double length)
        {
            solver.addMaterial(model, 1, 70000, 0.3, 160, 2.7e-5);
            solver.addSection(model, 1, 1500, 1.0e6, 4.0e6, 1.5e6, 5.0e4, 2.5e4, 0);
            solver.addNode(model, 1, 0, 0, 0);
            solver.addNode(model, 2, length, 0, 0);
            solver.addBar(model, 1, 1, 2, 0);
            solver.setBarSection(model, 1, 1);
            solver.setBarMaterial(model, 1, 1);
        }

        /// <summary>
        /// The beam of 2000 mm, held at node 1 along all axes and about x, at node 2 along y and
        /// z, under 2 N/mm along -Z in load case 1 (of type 0).
        /// </summary>
        protected void addLoadedSimpleBeam()
        {
            addBeam(2000);
            support(1, 1, true, true, true, true, false, false);
            support(2, 2, false, true, true, false, false, false);
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            solver.addBarLoad(model, 1, 1, 0, 0, 0, 0, 1, 0, 0, -2, 0, 0, 0, 0, 0, -2, 0, 0, 0, true, false);
            solver.setBarLoad(model, 1, 1);
        }

        /// <summary>
        /// Adds support id, rigid in the flagged global components UX UY UZ RX RY RZ, and sets it
        /// on the node.
        /// </summary>
        protected void support(int id, int node, params bool[] rigid)
        {
            solver.addSupport(model, id, 0, 0, 0, rigid[0], rigid[1], rigid[2], rigid[3], rigid[4], rigid[5], 0, 0, 0, 0, 0, 0);
            solver.setSupport(model, node, id);
        }

        protected void calculate()
        {
            bool stable = false;
            solver.calculate(model, ref stable);
            Assert.True(stable);
        }

        /// <summary>
        /// N, Vy, Vz, Mx, My, Mz of a bar at a position, in a combination.
        /// </summary>
        protected double[] force(int bar, int comb, double position)
        {
            double[] f = new double[6];
            solver.getResultForce(model, bar, comb, position, ref f[0], ref f[1], ref f[2], ref f[3], ref f[4], ref f[5]);
            return f;
        }

        protected double[] reaction(int node, int comb)
        {
            double[] r = new double[6];
            solver.getResultReaction(model, node, comb, ref r[0], ref r[1], ref r[2], ref r[3], ref r[4], ref r[5]);
            return r;
        }

        /// <summary>
        /// The sum of the reaction forces Fx, Fy, Fz at the frame's four nodes.
        /// </summary>
        protected double[] sumOfReactions(int comb)
        {
            double[] sum = new double[3];
            for (int node = 1; node <= 4; node++)
                for (int i = 0; i < 3; i++)
                    sum[i] += reaction(node, comb)[i];
            return sum;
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
