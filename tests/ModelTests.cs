/*
 * Checks model-level behaviour: the call recorder, bar local axes, error codes for bad geometry
 * and properties, and the messages for codes outside the table.
 */
using System;
using System.IO;
using Solver_FEA_2D;
using Xunit;

namespace Solver_FEA_2D.Tests
{
    public class ModelTests : Frame
    {
        [Fact]
        public void recorderWritesOneLinePerCall()
        {
            string path = Path.GetTempFileName();
            // Each call is written as one line of its native name and arguments, with 2.5 kept as
            // written, and destroying the model adds a last line. A path under a file gives a zero
            // handle.
            IntPtr recorded = solver.createModelWithRecorder(path);
            Assert.NotEqual(IntPtr.Zero, recorded);
            solver.addNode(recorded, 1, 0, 0, 0);
            solver.addNode(recorded, 2, 0, 0, 2.5);
            solver.DestroyModel(recorded);
            Assert.Equal(new[] { "SML_AddNode 1 0 0 0", "SML_AddNode 2 0 0 2.5", "SML_DestroyModel" }, File.ReadAllLines(path));
            File.Delete(path);
            Assert.Equal(IntPtr.Zero, solver.createModelWithRecorder(Path.Combine(path, "no", "such")));
        }

        [Fact]
        public void localAxesFollowNodesGammaAndCoordinateType()
        {
            addFrame();
            near(new double[] { 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1 }, localAxes(3));
            near(new double[] { 1500, 0, 0, 0, 0, 1, 1, 0, 0, 0, 1, 0 }, localAxes(2));
            solver.addBar(model, 5, 1, 4, 90);
            double s = Math.Sqrt(0.2), c = Math.Sqrt(0.8);
            // Bar 5 runs from (0,0,0) to (1500,0,3000), so x is (1,0,2)/√5 = (√0.2, 0, 2√0.2).
            // Gamma 90 turns y to (−√0.8, 0, √0.8/2) and z to (0,−1,0).
            near(new double[] { 0, 0, 0, s, 0, 2 * s, -c, 0, c / 2, 0, -1, 0 }, localAxes(5));
            // Coordinate type 2 changes mullion 1's y axis to (0,−1,0) and its z axis to (1,0,0).
            solver.localCoordinateType(model, 2);
            near(new double[] { 0, 0, 0, 0, 0, 1, 0, -1, 0, 1, 0, 0 }, localAxes(1));
        }

        [Fact]
        public void geometryErrorsCarryTheirCodes()
        {
            addFrame();
            // Reusing id 1 at another place throws code 7; the next line checks the literal
            // message for a node repeated at the same place.
            fails(7, () => solver.addNode(model, 1, 5, 5, 5));
            Assert.Equal("Node already exists in the system", Assert.Throws<SolverException>(() => solver.addNode(model, 1, 0, 0, 0)).getMsg());
            fails(2, () => solver.setGravityAxis(model, 0, 0, 0));
            fails(3, () => solver.addBar(model, 1, 1, 2, 0));
            fails(5, () => solver.addTransom(model, 5, 9, 2, 0));
            fails(6, () => solver.addMullion(model, 5, 1, 9, 0));
            fails(4, () => solver.setMullionSection(model, 3, 1));
            fails(15, () => solver.setBarSection(model, 3, 9));
            fails(10, () => solver.setTransomMaterial(model, 3, 9));
            fails(12, () => solver.addMaterial(model, 2, 70000, 0, 160, 0));
            fails(19, () => solver.addSection(model, 2, 1, 1, 1, 0, 1, 1, 0));
            fails(4, () => localAxes(9));
        }

        [Fact]
        public void unknownCodesGiveTheirNumber()
        {
            // Codes outside the table come back as "error code: n", while code 1 maps to its own
            // message.
            Assert.Equal("error code: -3", SolverErrors.getErrorMsg(-3));
            Assert.Equal("error code: 67", SolverErrors.getErrorMsg(67));
            Assert.Equal("Unknown error", SolverErrors.getErrorMsg(1));
        }
    }
}
