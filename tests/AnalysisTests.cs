/*
 * Checks the solver's static results on single bars against beam-theory formulas, and its error
 * codes on bad input. Each test starts from the fresh model Frame creates, adds supports and load
 * cases, and calls calculate. It then reads forces, displacements and reactions by bar or node,
 * combination index and position along the bar. Combination indices are zero-based in load-case
 * order, so case 2 reads as combination 1.
 */
using System;
using Solver_FEA_2D;
using Xunit;

namespace Solver_FEA_2D.Tests
{
    public class AnalysisTests : Frame
    {
        /// <summary>
        /// These must match material 1 and the third inertia of section 1 as addBeam sets them.
        /// </summary>
        const double E = 70000, Iy = 4.0e6;

        [Fact]
        public void cantileverMatchesBeamTheory()
        {
            addBeam(2000);
            support(1, 1, fixedAll);
            // The type 7 given here comes back as the combination's type.
            solver.addLoadCase(model, 1, 7, 1, 0, 0, 0);
            solver.addNodeLoad(model, 1, 1, 0, 0, 0, 0, 0, -1000, 0, 0, 0);
            solver.setNodeLoad(model, 1, 2);
            calculate();

            Assert.Equal(1, solver.getCombinationCount(model));
            Assert.Equal(7, solver.getCombinationType(model, 0));
            // The default division of ten gives eleven positions, so index 3 sits at 0.3.
            Assert.Equal(11, solver.getResultsNumberOfDivision(model, 1));
            double[] positions = new double[11];
            solver.getResultsPositions(model, 1, ref positions[0], positions.Length);
            Assert.Equal(0.3, positions[3], 12);
            Assert.Equal(0.3, solver.getResultsPosition(model, 1, 3), 12);

            double dx = 0, dy = 0, dz = 0;
            solver.getResultDisplacement(model, 1, 0, 1, false, ref dx, ref dy, ref dz);
            // Tip deflection PL³/(3EI) = -1000 × 2000³ / (3 × 70000 × 4.0e6) ≈ -9.524 mm.
            Assert.Equal(-1000 * Math.Pow(2000, 3) / (3 * E * Iy), dz, 6);
            Assert.Equal(0, dx, 9);
            solver.getResultDisplacement(model, 1, 0, 0.5, true, ref dx, ref dy, ref dz);
            // At x = 1000 mm the deflection is Px²(3L − x)/(6EI) ≈ -2.976 mm.
            Assert.Equal(-1000 * 1000.0 * 1000 * (3 * 2000 - 1000) / (6 * E * Iy), dz, 6);

            // The root moment is 1000 × 2000 = 2.0e6 Nmm, and the shear is 1000 N all along the
            // bar.
            Assert.Equal(2.0e6, Math.Abs(force(1, 0, 0)[4]), 1e-3);
            Assert.Equal(1000, Math.Abs(force(1, 0, 0.45)[2]), 1e-6);
            double[] byIndex = new double[6];
            // Index 5 of eleven is position 0.5, where the cantilever moment is 1.0e6 Nmm.
            solver.getResultForceByIndex(model, 1, 0, 5, ref byIndex[0], ref byIndex[1], ref byIndex[2], ref byIndex[3], ref byIndex[4], ref byIndex[5]);
            near(force(1, 0, 0.5), byIndex);
            Assert.Equal(1.0e6, Math.Abs(byIndex[4]), 1e-3);
            // The fixed node reacts with Fz 1000 and My -2.0e6.
            near(new double[] { 0, 0, 1000, 0, -2.0e6, 0 }, reaction(1, 0), 1e-3);
        }

        [Fact]
        public void barAndPointLoadsOnASimplySupportedBar()
        {
            addLoadedSimpleBeam();
            solver.addLoadCase(model, 2, 1, 1.5, 0, 0, 0);
            solver.addPointLoad(model, 2, 2, 0.5, 0, 0, 0, 0, 0, -1000, 0, 0, 0, true);
            solver.setBarLoad(model, 2, 1);
            calculate();

            Assert.Equal(2, solver.getCombinationCount(model));
            // A uniform 2 N/mm over 2000 mm gives wL²/8 = 1.0e6 at mid-span, with zero shear
            // there.
            Assert.Equal(2 * 2000.0 * 2000 / 8, Math.Abs(force(1, 0, 0.5)[4]), 1e-3);
            Assert.Equal(0, force(1, 0, 0.5)[2], 1e-6);
            // Case 2 has factor 1.5 and 1000 N at mid-span, so its moment is 1.5 × 1000 × 2000 / 4
            // = 7.5e5 and its reaction 750 N.
            Assert.Equal(1.5 * 1000 * 2000 / 4, Math.Abs(force(1, 1, 0.5)[4]), 1e-3);
            Assert.Equal(1.5 * 500, reaction(2, 1)[2], 1e-6);
        }

        [Fact]
        public void hingeAndExpansionJointRelease()
        {
            addBeam(2000);
            support(1, 1, fixedAll);
            support(2, 2, false, true, true, false, false, false);
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            solver.addBarLoad(model, 1, 1, 0, 0, 0, 0, 2000, 0, 0, -2, 0, 0, 0, 0, 0, -2, 0, 0, 0, false, true);
            solver.setBarLoad(model, 1, 1);
            calculate();
            // Fixed at node 1 and held at node 2, the bar is propped: the fixed-end moment is
            // wL²/8 = 1.0e6 and mid-span carries 0.5e6.
            Assert.Equal(1.0e6, Math.Abs(force(1, 0, 0)[4]), 2e4);
            Assert.Equal(0.5e6, Math.Abs(force(1, 0, 0.5)[4]), 1e4);

            // Setting the fifth and sixth flags drops the root moment to zero and leaves the
            // simply supported 1.0e6 at mid-span.
            solver.addReleases(model, 1, false, false, false, false, true, true, false, false, false, false, false, false);
            solver.setBarReleases(model, 1, 1);
            calculate();
            Assert.Equal(0, force(1, 0, 0)[4], 1e-3);
            Assert.Equal(1.0e6, Math.Abs(force(1, 0, 0.5)[4]), 1e-3);

            // With the joint flag false, calculate throws code 44 and reports unstable; setting it
            // true makes the model solvable again.
            solver.setExpansionJoint(model, 1, false);
            bool stable = true;
            fails(44, () => solver.calculate(model, ref stable));
            Assert.False(stable);
            solver.setExpansionJoint(model, 1, true);
            calculate();
        }

        [Fact]
        public void facadeSupportsCarryWindAndDeadLoad()
        {
            addHeldFrame();
            solver.addDeadLoadSupport(model, 4);
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            solver.addDeadLoad(model, 1, 1, 1);
            // The 90 turns the 1000 N from X to Y, so the reactions sum to -1000 along Y; the
            // vertical total is the bars' weight of 364.5 N.
            solver.addNodeLoad(model, 2, 1, 0, 0, 90, 1000, 0, 0, 0, 0, 0);
            solver.setNodeLoad(model, 2, 3);
            calculate();

            near(new double[] { 0, -1000, 2.7e-5 * 1500 * 9000 }, sumOfReactions(0), 1e-6);
            // Node 3 has only the wind support, so the vertical load goes to node 4, which has the
            // dead load support.
            Assert.Equal(0, reaction(3, 0)[2], 1e-9);
            Assert.NotEqual(0, reaction(4, 0)[2], 3);
            Assert.Equal(0, reaction(4, 0)[0], 1e-9);

            // The dead load support follows a gravity axis set after it.
            solver.setGravityAxis(model, -1, 0, 0);
            // With gravity along -X, node 4 carries its load along X instead.
            calculate();
            Assert.Equal(0, reaction(4, 0)[2], 1e-9);
            Assert.NotEqual(0, reaction(4, 0)[0], 3);
        }

        [Fact]
        public void inclinedSupportHoldsAlongItsAxis()
        {
            addBeam(2000);
            support(1, 1, false, true, true, true, false, false);
            // The 30 inclines node 2's support. With node 1 not held along X, calculate fails with
            // code 44.
            solver.addSupport(model, 2, 0, 30, 0, false, true, true, false, false, false, 0, 0, 0, 0, 0, 0);
            solver.setSupport(model, 2, 2);
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            solver.addNodeLoad(model, 1, 1, 0, 0, 0, 0, 0, -1000, 0, 0, 0);
            solver.setNodeLoad(model, 1, 2);
            bool stable = true;
            fails(44, () => solver.calculate(model, ref stable));

            // Support 3 replaces support 1 on node 1 and holds only X. Node 2 then takes Fz 1000
            // along its inclined axis, plus 1000 × tan 30° ≈ 577.35 along X.
            support(3, 1, true, false, false, false, false, false);
            calculate();
            near(new[] { 1000 * Math.Tan(Math.PI / 6), 0, 1000, 0, 0, 0 }, reaction(2, 0), 1e-3);
        }

        [Fact]
        public void outOfRangeInputGivesItsCode()
        {
            addBeam(2000);
            // Division 2 is refused where 4 is later accepted. A load factor of 0, a position of
            // 1.5, and reading combinations or forces before calculate each throw their own code.
            fails(58, () => solver.setResultsDivision(model, 2));
            fails(26, () => solver.addLoadCase(model, 1, 0, 0, 0, 0, 0));
            solver.addLoadCase(model, 1, 0, 1, 0, 0, 0);
            fails(62, () => solver.addPointLoad(model, 1, 1, 1.5, 0, 0, 0, 0, 0, -1, 0, 0, 0, true));
            fails(45, () => solver.getCombinationCount(model));
            bool stable = true;
            fails(44, () => solver.calculate(model, ref stable));
            fails(45, () => force(1, 0, 0.5));

            // After this, division 4 gives five positions. Combination 1 does not exist with one
            // case, an array of four is too short, node 2 has no support and node 9 does not
            // exist.
            support(1, 1, fixedAll);
            solver.setResultsDivision(model, 4);
            calculate();
            Assert.Equal(5, solver.getResultsNumberOfDivision(model, 1));
            fails(57, () => solver.getCombinationType(model, 1));
            fails(57, () => force(1, 1, 0.5));
            fails(62, () => force(1, 0, 1.5));
            double[] few = new double[4];
            fails(65, () => solver.getResultsPositions(model, 1, ref few[0], few.Length));
            fails(66, () => reaction(2, 0));
            fails(8, () => reaction(9, 0));
        }
    }
}
