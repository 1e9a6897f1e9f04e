/*
 * Checks design results on the façade frame: cladding loads reaching the bars, a glazing block
 * carrying the pane's weight, cladding validation codes, and ratios and minimum sections from
 * deflection limits and material strength. Most tests clad the held frame with one pane on its
 * four nodes, load it and call calculate. Limits added after calculate are still used when ratios
 * are read.
 */
using System;
using Solver_FEA_2D;
using Xunit;

namespace Solver_FEA_2D.Tests
{
    public class DesignTests : Frame
    {
        /// <summary>
        /// Turns the pressures below into total loads, 1500 × 3000 = 4.5e6 mm².
        /// </summary>
        const double area = 1500 * 3000;

        /// <summary>
        /// The held frame with cladding 1 on its four nodes,
        /// its normal along -Y by the order of its vertices.
        /// </summary>
        void addCladFrame()
        {
            addHeldFrame();
            solver.addCladding(model, 1);
            solver.addNode2Cladding(model, 1, 0, 0, 0);
            solver.addNode2Cladding(model, 1, 1500, 0, 0);
            solver.addNode2Cladding(model, 1, 1500, 0, 3000);
            solver.addNode2Cladding(model, 1, 0, 0, 3000);
            solver.validateCladding(model, 1);
        }

        [Fact]
        public void claddingLoadsReachTheFrame()
        {
            addCladFrame();
            // One load case per cladding load, so load i reads as combination i − 1.
            for (int i = 1; i <= 4; i++)
                solver.addLoadCase(model, i, 0, 1, 0, 0, 0);
            solver.addWindLoadCladding(model, 1, 1, 0.001);
            solver.addSurfaceLoadCladding(model, 2, 2, 0, 0, 0.002, true);
            solver.addSnowLoadCladding(model, 3, 3, 0.001);
            solver.addDeadLoadCladding(model, 4, 4, 0.0005);
            for (int i = 1; i <= 4; i++)
                solver.setCladdingLoad(model, i, 1);
            calculate();

            // Wind 0.001 and surface 0.002 give 4500 and 9000 N along Y, snow on the vertical pane
            // gives nothing, and weight 0.0005 gives 2250 N along Z.
            near(new double[] { 0, 0.001 * area, 0 }, sumOfReactions(0), 1e-6);
            near(new double[] { 0, 0.002 * area, 0 }, sumOfReactions(1), 1e-6);
            near(new double[3], sumOfReactions(2), 1e-6);
            near(new double[] { 0, 0, 0.0005 * area }, sumOfReactions(3), 1e-6);
            // Without a glazing block, the test expects the pane's weight to leave no My at
            // mid-span of transom 3.
            Assert.Equal(0, force(3, 3, 0.5)[4], 1e-6);
        }

        [Fact]
        public void glazingBlockPutsTheDeadLoadOnTheLowestTransom()
        {
            addCladFrame();
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            solver.addDeadLoadCladding(model, 1, 1, 0.0005);
            solver.setCladdingLoad(model, 1, 1);
            // With true, 0.1 is a fraction of the lowest edge: 0.1 × 1500 = 150 mm.
            solver.addGlazingBlock(model, 1, 0.1, true);
            solver.setCladdingGlazingBlock(model, 1, 1);
            calculate();

            // Half the load at 150 mm from each end of transom 3, whose ends are fixed.
            double p = 0.0005 * area / 2;
            // p = 0.0005 × 4.5e6 / 2 = 1125 N per block. Two such loads at a = 150 and b = 1350 on
            // a fixed-ended 1500 mm bar give end moments Pab/L = 151875 Nmm and a mid moment Pa²/L
            // = 16875.
            Assert.Equal(p * 150 * 1350 / 1500, Math.Abs(force(3, 0, 0)[4]), 1e-3);
            Assert.Equal(p * 150 * 150 / 1500, Math.Abs(force(3, 0, 0.5)[4]), 1e-3);
            // Transom 4 carries none of it, and the vertical reactions total 2p = 2250 N.
            Assert.Equal(0, force(4, 0, 0.5)[4], 1e-3);
            near(new double[] { 0, 0, 2 * p }, sumOfReactions(0), 1e-6);
        }

        [Fact]
        public void invalidCladdingsGiveTheirCodes()
        {
            addCladFrame();
            double[][][] shapes =
            {
                new[] { new double[] { 0, 0, 0 }, new double[] { 1000, 0, 0 } },
                new[] { new double[] { 0, 0, 0 }, new double[] { 1000, 0, 0 }, new double[] { 1000, 0, 1000 }, new double[] { 0, 50, 1000 } },
                new[] { new double[] { 0, 0, 0 }, new double[] { 2000, 0, 0 }, new double[] { 0, 0, 1000 }, new double[] { 500, 0, -500 } },
            };
            // Claddings 2, 3 and 4 fail in turn: two vertices give 49, a fourth vertex 50 mm off
            // the plane gives 33, and crossing edges give 34.
            int[] codes = { 49, 33, 34 };
            for (int c = 0; c < 3; c++)
            {
                solver.addCladding(model, 2 + c);
                foreach (double[] v in shapes[c])
                    solver.addNode2Cladding(model, 2 + c, v[0], v[1], v[2]);
                fails(codes[c], () => solver.validateCladding(model, 2 + c));
            }
            // Unknown id 9 gives 32, and loading the invalid cladding 4 makes calculate fail with
            // its code 34.
            fails(32, () => solver.validateCladding(model, 9));
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            solver.addWindLoadCladding(model, 1, 1, 0.001);
            solver.setCladdingLoad(model, 1, 4);
            bool stable = true;
            fails(34, () => solver.calculate(model, ref stable));
        }

        [Fact]
        public void ratiosFollowTheLimitsAndTheResistance()
        {
            addLoadedSimpleBeam();
            calculate();

            double r1 = 0, r2 = 0, d1 = 0, d2 = 0, l1 = 0, l2 = 0;
            // With no limit set on the bar, reading the ratio throws code 60.
            fails(60, () => solver.getResultRatioForDisplacement(model, 1, ref r1, ref r2, ref d1, ref d2, ref l1, ref l2));
            // On 2000 mm, 1/300 gives 6.667 mm, below the absolute 10, for both directions.
            solver.addLimitDisplacement(model, 1, 10, 1.0 / 300, true);
            solver.setBarLimitDisplacement(model, 1, 1);
            solver.getResultRatioForDisplacement(model, 1, ref r1, ref r2, ref d1, ref d2, ref l1, ref l2);
            double dx = 0, dy = 0, dz = 0;
            solver.getResultDisplacement(model, 1, 0, 0.5, true, ref dx, ref dy, ref dz);
            Assert.Equal(Math.Abs(dz), d2, 9);
            // 5wL⁴/(384EI) = 5 × 2 × 2000⁴ / (384 × 70000 × 4.0e6) ≈ 1.488 mm, so r2 ≈ 1.488 × 300
            // / 2000 ≈ 0.223.
            Assert.Equal(5 * 2 * Math.Pow(2000, 4) / (384 * 70000 * 4.0e6), d2, 0.02);
            near(new double[] { 0, d2 * 300 / 2000, 0, 2000.0 / 300, 2000.0 / 300 }, new[] { r1, r2, d1, l1, l2 });

            double ratio = 0, stress = 0, limit = 0;
            solver.getResultRatioForStress(model, 1, 2, ref ratio, ref stress, ref limit);
            // A mid moment of 1.0e6 over W1 5.0e4 is 20 N/mm², for a ratio of 20 / 160 = 0.125.
            near(new double[] { 1.0e6 / 5.0e4 / 160, 1.0e6 / 5.0e4, 160 }, new[] { ratio, stress, limit }, 1e-6);
            solver.getResultRatioForStress(model, 1, 1, ref ratio, ref stress, ref limit);
            Assert.Equal(0, stress, 1e-6);

            double ix = 0, iy = 0, iz = 0, w1 = 0, w2 = 0;
            solver.getResultMinimumSection(model, 1, ref ix, ref iy, ref iz, ref w1, ref w2);
            // The inertias are scaled by r2, and W1 = 1.0e6 / 160 = 6250 mm³.
            near(new double[] { 1.0e6 * r2, 4.0e6 * r2, 0, 1.0e6 / 160, 0 }, new[] { ix, iy, iz, w1, w2 }, 1e-3);
        }

        [Fact]
        public void mullionAndTransomLimitsComeFromTheirLength()
        {
            addCladFrame();
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            solver.addDeadLoad(model, 1, 1, 1);
            calculate();
            // Mullion 1 gets 3000 / 300 = 10, below 12, for both limits. Transom 3 gets 1500 / 200
            // = 7.5 and 1500 / 500 = 3, so r2 = d2 / 3.
            solver.addLimitDeflectionMullion(model, 1, 12, 1.0 / 300);
            solver.addLimitDeflectionTransom(model, 3, 8, 1.0 / 500, 1.0 / 200);
            // An absolute limit of 0 throws 61, so bar 2 stays without a limit and reading it
            // throws 60.
            fails(61, () => solver.addLimitDeflectionMullion(model, 2, 0, 1.0 / 300));
            double r1 = 0, r2 = 0, d1 = 0, d2 = 0, l1 = 0, l2 = 0;
            solver.getResultRatioForDisplacement(model, 1, ref r1, ref r2, ref d1, ref d2, ref l1, ref l2);
            near(new double[] { 10, 10 }, new[] { l1, l2 });
            solver.getResultRatioForDisplacement(model, 3, ref r1, ref r2, ref d1, ref d2, ref l1, ref l2);
            near(new double[] { 7.5, 3, d2 / 3 }, new[] { l1, l2, r2 });
            fails(60, () => solver.getResultRatioForDisplacement(model, 2, ref r1, ref r2, ref d1, ref d2, ref l1, ref l2));
        }
    }
}
