/*
 * Builds one façade frame on the native solver, analyses it once and prints what it reads back.
 * The frame has four nodes, two vertical mullions and two horizontal transoms. Every call takes
 * the handle from createModel, so the model is created first and destroyed last. Ids given to
 * materials, sections, supports, loads and claddings are the ones the later set calls refer to.
 * Geometry and properties come first, then supports and loads, then calculate, and the result
 * getters run only after it.
 */
using System;
using Solver_FEA_2D;

namespace Facade
{
    /// <summary>
    /// A short start with the library: one façade frame of two mullions and two transoms in the
    /// XZ plane (N, mm), built and inspected through Wrapper.
    /// </summary>
    class Program
    {
        static int Main()
        {
            Wrapper solver;
            try
            {
                // If the wrapper cannot be built, its message goes to standard error and Main
                // returns 1 before any model exists.
                solver = new Wrapper();
            }
            catch (SolverException e)
            {
                Console.Error.WriteLine(e.getMsg());
                return 1;
            }

            IntPtr model = solver.createModel();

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
            // Mullions are bars 1 and 2 and transoms are bars 3 and 4, so bar + 2 picks the
            // transom paired with each mullion.
            for (int bar = 1; bar <= 2; bar++)
            {
                solver.setMullionSection(model, bar, 1);
                solver.setMullionMaterial(model, bar, 1);
                solver.setTransomSection(model, bar + 2, 1);
                solver.setTransomMaterial(model, bar + 2, 1);
            }

            for (int bar = 1; bar <= 4; bar++)
            {
                // The twelve values are the bar's origin and its unit x, y and z axes. In the
                // tests, transom 3 reads origin (0,0,0) with x along global X, and mullion 2 reads
                // origin (1500,0,0) with x along global Z.
                double ox = 0, oy = 0, oz = 0, x1 = 0, x2 = 0, x3 = 0, y1 = 0, y2 = 0, y3 = 0, z1 = 0, z2 = 0, z3 = 0;
                solver.getLocalCoordSystem(model, bar, ref ox, ref oy, ref oz, ref x1, ref x2, ref x3, ref y1, ref y2, ref y3, ref z1, ref z2, ref z3);
                Console.WriteLine("bar {0}: origin ({1}, {2}, {3}) x ({4:0.###}, {5:0.###}, {6:0.###}) y ({7:0.###}, {8:0.###}, {9:0.###}) z ({10:0.###}, {11:0.###}, {12:0.###})",
                                  bar, ox, oy, oz, x1, x2, x3, y1, y2, y3, z1, z2, z3);
            }

            try
            {
                // Node id 1 already exists, so this call throws; the message is printed and the
                // run goes on with the model as it was.
                solver.addNode(model, 1, 0, 0, 0);
            }
            catch (SolverException e)
            {
                Console.WriteLine("node 1 again: " + e.getMsg());
            }

            // Pinned mullion feet, the tops held against the wind (along Y), and one load case with
            // the self-weight and 500 N along X at the top of mullion 1.
            solver.addSupport(model, 1, 0, 0, 0, true, true, true, false, false, false, 0, 0, 0, 0, 0, 0);
            // addSupport only defines support 1; each node takes it through setSupport.
            solver.setSupport(model, 1, 1);
            solver.setSupport(model, 2, 1);
            solver.addWindLoadSupport(model, 3, 0, 0, 90);
            solver.addWindLoadSupport(model, 4, 0, 0, 90);
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            // The four bars of 1500 mm² have 9000 mm of total length, so their weight is 2.7e-5 ×
            // 1500 × 9000 = 364.5 N, the vertical total the tests expect at the supports.
            solver.addDeadLoad(model, 1, 1, 1);
            solver.addNodeLoad(model, 2, 1, 0, 0, 0, 500, 0, 0, 0, 0, 0);
            // Node load 2 is placed on node 3, the top of mullion 1.
            solver.setNodeLoad(model, 2, 3);
            // A glass pane on the four frame nodes: wind in a second load case, its weight in the
            // first, set on a glazing block 100 mm from each end of its lowest edge.
            solver.addCladding(model, 1);
            solver.addNode2Cladding(model, 1, 0, 0, 0);
            solver.addNode2Cladding(model, 1, 1500, 0, 0);
            solver.addNode2Cladding(model, 1, 1500, 0, 3000);
            solver.addNode2Cladding(model, 1, 0, 0, 3000);
            // Validation checks the four points. The tests show that an invalid cladding throws
            // here, and that calculate fails if such a cladding carries a load.
            solver.validateCladding(model, 1);
            solver.addLoadCase(model, 2, 1, 1, 0, 0, 0);
            // The pane spans 1500 × 3000 = 4.5e6 mm², so a wind of 0.0008 gives 3600 N in total.
            solver.addWindLoadCladding(model, 3, 2, 0.0008);
            solver.setCladdingLoad(model, 3, 1);
            // A weight of 0.0006 over the same 4.5e6 mm² gives 2700 N.
            solver.addDeadLoadCladding(model, 4, 1, 0.0006);
            solver.setCladdingLoad(model, 4, 1);
            // With false, 100 is read in millimetres; the tests pass 0.1 with true to get 150 mm
            // on the 1500 mm transom.
            solver.addGlazingBlock(model, 1, 100, false);
            solver.setCladdingGlazingBlock(model, 1, 1);
            for (int bar = 1; bar <= 2; bar++)
            {
                // Limits come from each bar's length: a 3000 mm mullion gives 3000 / 200 = 15 mm,
                // and a 1500 mm transom gives 1500 / 500 = 3 and 1500 / 200 = 7.5 mm.
                solver.addLimitDeflectionMullion(model, bar, 15, 1.0 / 200);
                solver.addLimitDeflectionTransom(model, bar + 2, 3, 1.0 / 500, 1.0 / 200);
            }

            bool stable = false;
            // The tests show that calculate throws when the model cannot be solved, so the result
            // calls below only run on success.
            solver.calculate(model, ref stable);
            Console.WriteLine("stable: {0}, combinations: {1}, type of the first: {2}", stable, solver.getCombinationCount(model), solver.getCombinationType(model, 0));

            // The default division of ten gives each bar eleven positions from 0 to 1, and the
            // array must hold them all or the call throws.
            double[] positions = new double[solver.getResultsNumberOfDivision(model, 1)];
            solver.getResultsPositions(model, 1, ref positions[0], positions.Length);
            Console.WriteLine("mullion 1 result positions: " + string.Join(" ", positions));
            double dx = 0, dy = 0, dz = 0;
            // Positions are fractions of the bar length, so 0.5 is mid-height of the 3000 mm
            // mullion, read in combination 0.
            solver.getResultDisplacement(model, 1, 0, 0.5, false, ref dx, ref dy, ref dz);
            Console.WriteLine("mullion 1 at mid-height: displacement ({0:0.####}, {1:0.####}, {2:0.####}) mm", dx, dy, dz);
            double n = 0, vy = 0, vz = 0, mx = 0, my = 0, mz = 0;
            solver.getResultForce(model, 1, 0, 0.5, ref n, ref vy, ref vz, ref mx, ref my, ref mz);
            Console.WriteLine("mullion 1 at mid-height: N {0:0.##} Vy {1:0.##} Vz {2:0.##} N, Mx {3:0.##} My {4:0.##} Mz {5:0.##} Nmm", n, vy, vz, mx, my, mz);
            for (int node = 1; node <= 2; node++)
            {
                double fx = 0, fy = 0, fz = 0;
                // Only the three reaction forces are printed; the moments overwrite mx, my and mz.
                solver.getResultReaction(model, node, 0, ref fx, ref fy, ref fz, ref mx, ref my, ref mz);
                Console.WriteLine("reaction at node {0}: ({1:0.##}, {2:0.##}, {3:0.##}) N", node, fx, fy, fz);
            }

            for (int bar = 1; bar <= 4; bar++)
            {
                double r1 = 0, r2 = 0, d1 = 0, d2 = 0, l1 = 0, l2 = 0, ratio = 0, stress = 0, limit = 0;
                // Each ratio is a deflection over its limit, as in the tests where r2 = d2 / l2.
                solver.getResultRatioForDisplacement(model, bar, ref r1, ref r2, ref d1, ref d2, ref l1, ref l2);
                solver.getResultRatioForStress(model, bar, 0, ref ratio, ref stress, ref limit);
                Console.WriteLine("bar {0}: deflection y {1:0.####}/{2:0.##} = {3:0.###}, z {4:0.####}/{5:0.##} = {6:0.###}; stress {7:0.##}/{8} = {9:0.###}",
                                  bar, d1, l1, r1, d2, l2, r2, stress, limit, ratio);
                double ix = 0, iy = 0, iz = 0, w1 = 0, w2 = 0;
                // As the tests show, the inertias are the bar's own scaled by the deflection
                // ratio, and W1 is moment over strength, e.g. 1.0e6 / 160 = 6250 mm³.
                solver.getResultMinimumSection(model, bar, ref ix, ref iy, ref iz, ref w1, ref w2);
                Console.WriteLine("bar {0}: minimum section Ix {1:0} Iy {2:0} Iz {3:0} mm4, W1 {4:0} W2 {5:0} mm3", bar, ix, iy, iz, w1, w2);
            }

            // Frees the native model; the handle must not be used after this.
            solver.destroyModel(model);
            return 0;
        }
    }
}
