using System;
using System.Runtime.InteropServices;

namespace Solver_FEA_2D
{
    /// <summary>
    /// The class that dynamically loads and interacts with the unmanaged solver.
    /// </summary>
    public class Wrapper
    {
        /// <summary>
        /// The native library pointer
        /// </summary>
        public IntPtr pDll;

        /// <summary>
        /// The native library pointer
        /// </summary>
        public IntPtr pDll1;

        /// <summary>
        /// The native library pointer
        /// </summary>
        public IntPtr pDll2;

        /// <summary>
        /// The native library pointer
        /// </summary>
        public IntPtr pDll3;

        /// <summary>
        /// The last error returned in an operation.
        /// </summary>
        int error;

        /// <summary>
        /// Constructor that loads required dynamic libraries with delegates to solver methods calls.
        /// </summary>
        public Wrapper()
        {
            // The load calls below take bare file names, so they follow the standard Windows DLL
            // search order. Each GetLastWin32Error read follows its own LoadLibrary call at once,
            // because any later Win32 call may overwrite the thread's last error. The four codes
            // are kept so a load failure can report which library failed and why.
            // The three supporting libraries are loaded before stFacade3d.dll so they are already
            // in the process when the solver library is loaded. Keep this order if the list
            // changes.
            pDll3 = NativeMethods.LoadLibrary("icModule.dll");
            int err3 = Marshal.GetLastWin32Error();
            pDll2 = NativeMethods.LoadLibrary("icCommon.dll");
            int err2 = Marshal.GetLastWin32Error();
            pDll1 = NativeMethods.LoadLibrary("icCalc.dll");
            int err1 = Marshal.GetLastWin32Error();

            // Every solver entry point is looked up in this handle only. The other three handles
            // are kept so their libraries stay loaded for the life of the process.
            pDll = NativeMethods.LoadLibrary("stFacade3d.dll");
            int err = Marshal.GetLastWin32Error();

            // LoadLibrary returns a null handle on failure. Only the solver library decides
            // success here; a failed supporting library shows up in the message only when the
            // solver library also fails.
            if (pDll == IntPtr.Zero)
            {
                // The message lists the four error codes and then the four handles, in the order
                // stFacade3d, icModule, icCommon, icCalc reversed to match the load order:
                // icModule, icCommon, icCalc, stFacade3d. A zero handle next to a non-zero code
                // shows which load failed.
                throw new SolverException("Can't load dlls, lastWin32Error: [" + err3 + " " + err2 + " " + err1 + " " + err + "] " 
                                          + pDll3.ToString() + " " + pDll2.ToString() + " " + pDll1.ToString() + " " + pDll.ToString()); 
            }
        }

        /// <summary>
        /// Destroy the model.
        /// </summary>
        /// <param name="obj"></param>
        public void DestroyModel(IntPtr obj)
        {
            // Forwards to destroyModel. After this the handle must not be passed to any other
            // method, and it must not be destroyed a second time.
            destroyModel(obj);
        }

        /// <summary>
        /// Add a mullion element to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="startNodeId"></param>
        /// <param name="endNodeId"></param>
        /// <param name="gamma"></param>
        public void addMullion(IntPtr obj, int id, int startNodeId, int endNodeId, double gamma)
        {
            ((SML_AddMullion)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddMullion"), typeof(SML_AddMullion)))(obj, id, startNodeId, endNodeId, gamma, ref error);
            // This is the error rule used by every wrapper method: the native call writes a code
            // into the shared error field, and only a positive value throws. Zero and negative
            // values pass silently. Because the field is an instance member, calls on one Wrapper
            // must not overlap across threads, or one call's code may be read by another.
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the section of a mullion.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="sectionId"></param>
        public void setMullionSection(IntPtr obj, int id, int sectionId)
        {
            ((SML_SetMullionSection)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetMullionSection"), typeof(SML_SetMullionSection)))(obj, id, sectionId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the material of a mullion.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="materialId"></param>
        public void setMullionMaterial(IntPtr obj, int id, int materialId)
        {
            ((SML_SetMullionMaterial)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetMullionMaterial"), typeof(SML_SetMullionMaterial)))(obj, id, materialId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a transom element to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="startNodeId"></param>
        /// <param name="endNodeId"></param>
        /// <param name="gamma"></param>
        public void addTransom(IntPtr obj, int id, int startNodeId, int endNodeId, double gamma)
        {
            ((SML_AddTransom)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddTransom"), typeof(SML_AddTransom)))(obj, id, startNodeId, endNodeId, gamma, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the section of a transom.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="sectionId"></param>
        public void setTransomSection(IntPtr obj, int id, int sectionId)
        {
            ((SML_SetTransomSection)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetTransomSection"), typeof(SML_SetTransomSection)))(obj, id, sectionId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the material of a transom.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="materialId"></param>
        public void setTransomMaterial(IntPtr obj, int id, int materialId)
        {
            ((SML_SetTransomMaterial)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetTransomMaterial"), typeof(SML_SetTransomMaterial)))(obj, id, materialId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new cladding to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        public void addCladding(IntPtr obj, int id)
        {
            ((SML_AddCladding)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddCladding"), typeof(SML_AddCladding)))(obj, id, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a node to a cladding.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public void addNode2Cladding(IntPtr obj, int id, double x, double y, double z)
        {
            ((SML_AddNode2Cladding)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddNode2Cladding"), typeof(SML_AddNode2Cladding)))(obj, id, x, y, z, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Validate the current state of the cladding as a valid closed planar polygon.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        public void validateCladding(IntPtr obj, int id)
        {
            ((SML_ValidateCladding)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_ValidateCladding"), typeof(SML_ValidateCladding)))(obj, id, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a wind load support to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="nodeId"></param>
        /// <param name="angleX"></param>
        /// <param name="angleY"></param>
        /// <param name="angleZ"></param>
        public void addWindLoadSupport(IntPtr obj, int nodeId, double angleX, double angleY, double angleZ)
        {
            ((SML_AddWindLoadSupport)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddWindLoadSupport"), typeof(SML_AddWindLoadSupport)))(obj, nodeId, angleX, angleY, angleZ, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a dead load support to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="nodeId"></param>
        public void addDeadLoadSupport(IntPtr obj, int nodeId)
        {
            ((SML_AddDeadLoadSupport)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddDeadLoadSupport"), typeof(SML_AddDeadLoadSupport)))(obj, nodeId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new node load to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="Fx"></param>
        /// <param name="Fy"></param>
        /// <param name="Fz"></param>
        /// <param name="Mx"></param>
        /// <param name="My"></param>
        /// <param name="Mz"></param>
        public void addNodeLoad(IntPtr obj, int id, int caseId, double angleX, double angleY, double angleZ, double Fx, double Fy, double Fz, double Mx, double My, double Mz)
        {
            ((SML_AddNodeLoad)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddNodeLoad"), typeof(SML_AddNodeLoad)))(obj, id, caseId, angleX, angleY, angleZ, Fx, Fy, Fz, Mx, My, Mz, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new distributed area load to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="Fx"></param>
        /// <param name="Fy"></param>
        /// <param name="Fz"></param>
        public void addSurfaceLoadCladding(IntPtr obj, int id, int caseId, double Fx, double Fy, double Fz, bool localCoordinate)
        {
            ((SML_AddSurfaceLoadCladding)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddSurfaceLoadCladding"), typeof(SML_AddSurfaceLoadCladding)))(obj, id, caseId, Fx, Fy, Fz, localCoordinate, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new distributed area load to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="caseId"></param>
        /// <param name="F"></param>
        public void addWindLoadCladding(IntPtr obj, int id, int caseId, double F)
        {
            ((SML_AddWindLoadCladding)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddWindLoadCladding"), typeof(SML_AddWindLoadCladding)))(obj, id, caseId, F, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new distributed area load to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="caseId"></param>
        /// <param name="F"></param>
        public void addSnowLoadCladding(IntPtr obj, int id, int caseId, double F)
        {
            ((SML_AddSnowLoadCladding)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddSnowLoadCladding"), typeof(SML_AddSnowLoadCladding)))(obj, id, caseId, F, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new distributed area load to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="caseId"></param>
        /// <param name="F"></param>
        public void addDeadLoadCladding(IntPtr obj, int id, int caseId, double F)
        {
            ((SML_AddDeadLoadCladding)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddDeadLoadCladding"), typeof(SML_AddDeadLoadCladding)))(obj, id, caseId, F, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the load properties of a node.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="nodeId"></param>
        public void setNodeLoad(IntPtr obj, int id, int nodeId)
        {
            ((SML_SetNodeLoad)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetNodeLoad"), typeof(SML_SetNodeLoad)))(obj, id, nodeId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the load properties of a cladding.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="claddingId"></param>
        public void setCladdingLoad(IntPtr obj, int id, int claddingId)
        {
            ((SML_SetCladdingLoad)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetCladdingLoad"), typeof(SML_SetCladdingLoad)))(obj, id, claddingId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new release to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="jointUX1"></param>
        /// <param name="jointUY1"></param>
        /// <param name="jointUZ1"></param>
        /// <param name="jointRX1"></param>
        /// <param name="jointRY1"></param>
        /// <param name="jointRZ1"></param>
        /// <param name="jointUX2"></param>
        /// <param name="jointUY2"></param>
        /// <param name="jointUZ2"></param>
        /// <param name="jointRX2"></param>
        /// <param name="jointRY2"></param>
        /// <param name="jointRZ2"></param>
        public void addReleases(IntPtr obj, int id,
            bool jointUX1, bool jointUY1, bool jointUZ1, bool jointRX1, bool jointRY1, bool jointRZ1,
            bool jointUX2, bool jointUY2, bool jointUZ2, bool jointRX2, bool jointRY2, bool jointRZ2)
        {
            ((SML_AddReleases)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddReleases"), typeof(SML_AddReleases)))(obj, id, jointUX1, jointUY1, jointUZ1, jointRX1, jointRY1, jointRZ1, jointUX2, jointUY2, jointUZ2, jointRX2, jointRY2, jointRZ2, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the releases of a bar by id.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="barId"></param>
        /// <param name="releasesId"></param>
        public void setBarReleases(IntPtr obj, int barId, int releasesId)
        {
            ((SML_SetBarReleases)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetBarReleases"), typeof(SML_SetBarReleases)))(obj, barId, releasesId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set node as expansion joint not fixed.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="nodeId"></param>
        /// <param name="isfixed"></param>
        public void setExpansionJoint(IntPtr obj, int nodeId, bool isfixed)
        {
            ((SML_SetExpansionJoint)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetExpansionJoint"), typeof(SML_SetExpansionJoint)))(obj, nodeId, isfixed, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new glazing block.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="distance"></param>
        /// <param name="relative"></param>
        public void addGlazingBlock(IntPtr obj, int id, double distance, bool relative)
        {
            ((SML_AddGlazingBlock)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddGlazingBlock"), typeof(SML_AddGlazingBlock)))(obj, id, distance, relative, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the glazing block of a cladding.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="claddingId"></param>
        /// <param name="glazingBlockId"></param>
        public void setCladdingGlazingBlock(IntPtr obj, int claddingId, int glazingBlockId)
        {
            ((SML_SetCladdingGlazingBlock)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetCladdingGlazingBlock"), typeof(SML_SetCladdingGlazingBlock)))(obj, claddingId, glazingBlockId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Define limit deflection to mullion as absolute (mm) and relative (fraction) values.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="absLimit"></param>
        /// <param name="relLimit"></param>
        public void addLimitDeflectionMullion(IntPtr obj, int id, double absLimit, double relLimit)
        {
            ((SML_AddLimitDeflectionMullion)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddLimitDeflectionMullion"), typeof(SML_AddLimitDeflectionMullion)))(obj, id, absLimit, relLimit, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Define limit deflection to transom as absolute (mm) and relative (fraction) values for dead load and relative (fraction) to wind loads.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="absLimitDead"></param>
        /// <param name="relLimitDead"></param>
        /// <param name="relLimitWind"></param>
        public void addLimitDeflectionTransom(IntPtr obj, int id, double absLimitDead, double relLimitDead, double relLimitWind)
        {
            ((SML_AddLimitDeflectionTransom)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddLimitDeflectionTransom"), typeof(SML_AddLimitDeflectionTransom)))(obj, id, absLimitDead, relLimitDead, relLimitWind, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Get the local coordinate system of a bar by id.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="barId"></param>
        /// <param name="originX"></param>
        /// <param name="originY"></param>
        /// <param name="originZ"></param>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="x3"></param>
        /// <param name="y1"></param>
        /// <param name="y2"></param>
        /// <param name="y3"></param>
        /// <param name="z1"></param>
        /// <param name="z2"></param>
        /// <param name="z3"></param>
        public void getLocalCoordSystem(IntPtr obj,
                                        int barId,
                                        ref double originX, ref double originY, ref double originZ,
                                        ref double x1, ref double x2, ref double x3, ref double y1, ref double y2, ref double y3, ref double z1, ref double z2, ref double z3)
        {
            ((SML_GetLocalCoordSystem)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetLocalCoordSystem"), typeof(SML_GetLocalCoordSystem)))(obj, barId, ref originX, ref originY, ref originZ, ref x1, ref x2, ref x3, ref y1, ref y2, ref y3, ref z1, ref z2, ref z3, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Get the type of a combination.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="indexCombination"></param>
        /// <returns></returns>
        public int getCombinationType(IntPtr obj, int indexCombination)
        {
            // The return value is only meaningful when error is not positive; on a positive code
            // the method throws before returning it.
            int combination = ((SML_GetCombinationType)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetCombinationType"), typeof(SML_GetCombinationType)))(obj, indexCombination, ref error);
            if (error > 0)
                throw new SolverException(error);
            // The meaning of the returned type value is decided by the native solver.
            return combination;
        }

        /// <summary>
        /// Get the minimum section according to results.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="barId"></param>
        public void getResultMinimumSection(IntPtr obj, int barId, ref double minIx, ref double minIy, ref double minIz, ref double minW1, ref double minW2)
        {
            ((SML_GetResultMinimumSection)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultMinimumSection"), typeof(SML_GetResultMinimumSection)))(obj, barId, ref minIx, ref minIy, ref minIz, ref minW1, ref minW2, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Get the ratio value for stress.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="barId"></param>
        /// <param name="type"></param>
        public void getResultRatioForStress(IntPtr obj, int barId, int type, ref double ratio, ref double stress, ref double stressLimit)
        {
            ((SML_GetResultRatioForStress)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultRatioForStress"), typeof(SML_GetResultRatioForStress)))(obj, barId, type, ref ratio, ref stress, ref stressLimit, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Get the ratio value for displacement.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="barId"></param>
        public void getResultRatioForDisplacement(IntPtr obj, int barId, ref double ratio1, ref double ratio2, ref double disp1, ref double disp2, ref double dispLimit1, ref double dispLimit2)
        {
            ((SML_GetResultRatioForDisplacement)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultRatioForDisplacement"), typeof(SML_GetResultRatioForDisplacement)))(obj, barId, ref ratio1, ref ratio2, ref disp1, ref disp2, ref dispLimit1, ref dispLimit2, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the SLS state to a bar. 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        public void setBarLimitDisplacement(IntPtr obj, int jarg1, int jarg2)
        {
            ((SML_SetBarLimitDisplacement)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetBarLimitDisplacement"), typeof(SML_SetBarLimitDisplacement)))(obj, jarg1, jarg2, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new displacement state to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        /// <param name="jarg3"></param>
        /// <param name="jarg4"></param>
        public void addLimitDisplacement(IntPtr obj, int jarg1, double jarg2, double jarg3, bool jarg4)
        {
            ((SML_AddLimitDisplacement)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddLimitDisplacement"), typeof(SML_AddLimitDisplacement)))(obj, jarg1, jarg2, jarg3, jarg4, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Reads one displacement result into the three ref outputs. The inputs are passed through
        /// in order, and the outputs keep their old values if the native call writes nothing before
        /// failing.
        /// </summary>
        public void getResultDisplacement(IntPtr obj, int jarg1, int jarg2, double jarg3, bool jarg4, ref double jarg5, ref double jarg6, ref double jarg7)
        {
            ((SML_GetResultDisplacement)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultDisplacement"), typeof(SML_GetResultDisplacement)))(obj, jarg1, jarg2, jarg3, jarg4, ref jarg5, ref jarg6, ref jarg7, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Reads six force values at a position along a bar. The position is a double, while
        /// getResultForceByIndex takes a division index instead; use the positions from
        /// getResultsPosition to relate the two.
        /// </summary>
        public void getResultForce(IntPtr obj, int jarg1, int jarg2, double jarg3,
                                     ref double jarg4, ref double jarg5, ref double jarg6, ref double jarg7, ref double jarg8, ref double jarg9)
        {
            ((SML_GetResultForce)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultForce"), typeof(SML_GetResultForce)))(obj, jarg1, jarg2, jarg3, ref jarg4, ref jarg5, ref jarg6, ref jarg7, ref jarg8, ref jarg9, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Same six outputs as getResultForce, but the third argument is an integer division index.
        /// Valid indexes depend on the count returned by getResultsNumberOfDivision for that bar.
        /// </summary>
        public void getResultForceByIndex(IntPtr obj, int jarg1, int jarg2, int jarg3,
                                     ref double jarg4, ref double jarg5, ref double jarg6, ref double jarg7, ref double jarg8, ref double jarg9)
        {
            ((SML_GetResultForceByIndex)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultForceByIndex"), typeof(SML_GetResultForceByIndex)))(obj, jarg1, jarg2, jarg3, ref jarg4, ref jarg5, ref jarg6, ref jarg7, ref jarg8, ref jarg9, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Returns how many result divisions are stored. The count follows the value given to
        /// setResultsDivision before calculate, so call this only after the analysis has run.
        /// </summary>
        public int getResultsNumberOfDivision(IntPtr obj,int jarg1)
        {
            // The count is only trusted when error is not positive; a positive code throws
            // instead.
            int result = ((SML_GetResultsNumberOfDivision)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultsNumberOfDivision"), typeof(SML_GetResultsNumberOfDivision)))(obj, jarg1, ref error);
            if (error > 0)
                throw new SolverException(error);
            return result;
        }

        /// <summary>
        /// Passes the address of a single double by ref together with a count. The native side
        /// decides how many values it writes from that address, so the caller must size the target
        /// for the count given.
        /// </summary>
        public void getResultsPositions(IntPtr obj, int jarg1, ref double jarg2, int jarg3)
        {
            ((SML_GetResultsPositions)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultsPositions"), typeof(SML_GetResultsPositions)))(obj, jarg1, ref jarg2, jarg3, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new dead load to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        /// <param name="jarg3"></param>
        public void addDeadLoad(IntPtr obj, int jarg1, int jarg2, double jarg3)
        {
            ((SML_AddDeadLoad)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddDeadLoad"), typeof(SML_AddDeadLoad)))(obj, jarg1, jarg2, jarg3, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Destroy the model.
        /// </summary>
        /// <param name="obj"></param>
        public void destroyModel(IntPtr obj)
        {
            ((SML_DestroyModel)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_DestroyModel"), typeof(SML_DestroyModel)))(obj);
        }

        /// <summary>
        /// Returns one stored result position for an index; it is the per-index form of
        /// getResultsPositions.
        /// </summary>
        public double getResultsPosition(IntPtr obj, int jarg1, int jarg2)
        {
            // The native return value is discarded by the throw when error is positive.
            double result = ((SML_GetResultsPosition)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultsPosition"), typeof(SML_GetResultsPosition)))(obj, jarg1, jarg2, ref error);
            if (error > 0)
                throw new SolverException(error);
            return result;
        }

        /// <summary>
        /// The string is marshalled as an ANSI char pointer, which is the default for delegates
        /// without a CharSet. A null or zero handle is returned as is; this method does no error
        /// check.
        /// </summary>
        public IntPtr createModelWithRecorder(String jarg1)
        {
            // The handle returned here has the same ownership as one from createModel and must be
            // released with DestroyModel.
            return ((SML_CreateModelWithRecorder)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_CreateModelWithRecorder"), typeof(SML_CreateModelWithRecorder)))(jarg1);
        }

        /// <summary>
        /// Reads six reaction values into the ref outputs; the two integer inputs are passed
        /// through in order.
        /// </summary>
        public void getResultReaction(IntPtr obj, int jarg1, int jarg2, ref double jarg3, ref double jarg4, ref double jarg5, ref double jarg6, ref double jarg7, ref double jarg8)
        {
            ((SML_GetResultReaction)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetResultReaction"), typeof(SML_GetResultReaction)))(obj, jarg1, jarg2, ref jarg3, ref jarg4, ref jarg5, ref jarg6, ref jarg7, ref jarg8, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// The combination count is needed before indexing combinations in getCombinationType and
        /// the result readers, so valid combination indexes come from this value.
        /// </summary>
        public int getCombinationCount(IntPtr obj)
        {
            // The count is only trusted when error is not positive.
            int result = ((SML_GetCombinationCount)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_GetCombinationCount"), typeof(SML_GetCombinationCount)))(obj, ref error);
            if (error > 0)
                throw new SolverException(error);
            return result;
        }

        /// <summary>
        /// Runs the analysis on the built model. The model must be complete (nodes, bars, sections,
        /// materials, supports and load cases added) before this call. The native side may write
        /// back into isStability, so pass a variable rather than expect the input value to stay.
        /// </summary>
        public void calculate(IntPtr obj, ref bool isStability)
        {
            ((SML_Calculate)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_Calculate"), typeof(SML_Calculate)))(obj, ref isStability, ref error);
            // A positive code after calculate means no results should be read from this model.
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Links a bar and a load by their ids; both must already exist in the model, or the native
        /// side reports a positive code.
        /// </summary>
        public void setBarLoad(IntPtr obj, int jarg1, int jarg2)
        {
            ((SML_SetBarLoad)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetBarLoad"), typeof(SML_SetBarLoad)))(obj, jarg1, jarg2, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Passes 21 values to the native bar load in the exact order of the SML_AddBarLoad
        /// delegate. The native side reads them by position, so the order here, in the delegate and
        /// in the native export must all match.
        /// </summary>
        public void addBarLoad(IntPtr obj, int jarg1, int jarg2, double jarg3, double jarg4, double jarg5, double jarg6, double jarg7, double jarg8, double jarg9, double jarg10, double jarg11, double jarg12, double jarg13, double jarg14, double jarg15, double jarg16, double jarg17, double jarg18, double jarg19, bool jarg20, bool jarg21)
        {
            ((SML_AddBarLoad)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddBarLoad"), typeof(SML_AddBarLoad)))(obj, jarg1, jarg2, jarg3, jarg4, jarg5, jarg6, jarg7, jarg8, jarg9, jarg10, jarg11, jarg12, jarg13, jarg14, jarg15, jarg16, jarg17, jarg18, jarg19, jarg20, jarg21, ref error);
            // A positive code is raised as SolverException.
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new point load to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="id"></param>
        /// <param name="distance"></param>
        /// <param name="Fx"></param>
        /// <param name="Fy"></param>
        /// <param name="Fz"></param>
        /// <param name="Mx"></param>
        /// <param name="My"></param>
        /// <param name="Mz"></param>
        public void addPointLoad(IntPtr obj, int id, int caseId, double distance,
            double angleX, double angleY, double angleZ, double Fx, double Fy, double Fz, double Mx, double My, double Mz, bool localCoordinate)
        {
            ((SML_AddPointLoad)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddPointLoad"), typeof(SML_AddPointLoad)))(obj, id, caseId, distance, angleX, angleY, angleZ, Fx, Fy, Fz, Mx, My, Mz, localCoordinate, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Define the number of divisions used to save results.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="division"></param>
        public void setResultsDivision(IntPtr obj, int division)
        {
            ((SML_SetResultsDivision)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetResultsDivision"), typeof(SML_SetResultsDivision)))(obj, division, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new load case with the multiplers to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        /// <param name="jarg3"></param>
        /// <param name="jarg4"></param>
        /// <param name="jarg5"></param>
        /// <param name="jarg6"></param>
        public void addLoadCase(IntPtr obj, int jarg1, int jarg2, double jarg3, double jarg4, double jarg5, double jarg6)
        {
            ((SML_AddLoadCase)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddLoadCase"), typeof(SML_AddLoadCase)))(obj, jarg1, jarg2, jarg3, jarg4, jarg5, jarg6, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the profile of a bar.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="barId"></param>
        /// <param name="sectionId"></param>
        public void setBarSection(IntPtr obj, int barId, int sectionId)
        {
            ((SML_SetBarSection)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetBarSection"), typeof(SML_SetBarSection)))(obj, barId, sectionId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the material of a bar.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="barId"></param>
        /// <param name="materialId"></param>
        public void setBarMaterial(IntPtr obj, int barId, int materialId)
        {
            ((SML_SetBarMaterial)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetBarMaterial"), typeof(SML_SetBarMaterial)))(obj, barId, materialId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Set the support properties of a node.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="nodeId"></param>
        /// <param name="supportId"></param>
        public void setSupport(IntPtr obj, int nodeId, int supportId)
        {
            ((SML_SetSupport)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetSupport"), typeof(SML_SetSupport)))(obj, nodeId, supportId, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new support to the model with DX, DY and DZ movement restrictions, directional springs and directional angles.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        /// <param name="jarg3"></param>
        /// <param name="jarg4"></param>
        /// <param name="jarg5"></param>
        /// <param name="jarg6"></param>
        /// <param name="jarg7"></param>
        /// <param name="jarg8"></param>
        /// <param name="jarg9"></param>
        /// <param name="jarg10"></param>
        /// <param name="jarg11"></param>
        /// <param name="jarg12"></param>
        /// <param name="jarg13"></param>
        /// <param name="jarg14"></param>
        /// <param name="jarg15"></param>
        /// <param name="jarg16"></param>
        public void addSupport(IntPtr obj, int jarg1, double jarg2, double jarg3, double jarg4, bool jarg5, bool jarg6, bool jarg7, bool jarg8, bool jarg9, bool jarg10, double jarg11, double jarg12, double jarg13, double jarg14, double jarg15, double jarg16)
        {
            ((SML_AddSupport)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddSupport"), typeof(SML_AddSupport)))(obj, jarg1, jarg2, jarg3, jarg4, jarg5, jarg6, jarg7, jarg8, jarg9, jarg10, jarg11, jarg12, jarg13, jarg14, jarg15, jarg16, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new section to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        /// <param name="jarg3"></param>
        /// <param name="jarg4"></param>
        /// <param name="jarg5"></param>
        /// <param name="jarg6"></param>
        /// <param name="jarg7"></param>
        /// <param name="jarg8"></param>
        public void addSection(IntPtr obj, int jarg1, double jarg2, double jarg3, double jarg4, double jarg5, double jarg6, double jarg7, double jarg8)
        {
            ((SML_AddSection)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddSection"), typeof(SML_AddSection)))(obj, jarg1, jarg2, jarg3, jarg4, jarg5, jarg6, jarg7, jarg8, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a material to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        /// <param name="jarg3"></param>
        /// <param name="jarg4"></param>
        /// <param name="jarg5"></param>
        public void addMaterial(IntPtr obj, int jarg1, double jarg2, double jarg3, double jarg4, double jarg5)
        {
            ((SML_AddMaterial)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddMaterial"), typeof(SML_AddMaterial)))(obj, jarg1, jarg2, jarg3, jarg4, jarg5, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a bar member to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        /// <param name="jarg3"></param>
        /// <param name="jarg4"></param>
        public void addBar(IntPtr obj, int jarg1, int jarg2, int jarg3, double jarg4)
        {
            ((SML_AddBar)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddBar"), typeof(SML_AddBar)))(obj, jarg1, jarg2, jarg3, jarg4, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Add a new node to the model.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="jarg1"></param>
        /// <param name="jarg2"></param>
        /// <param name="jarg3"></param>
        /// <param name="jarg4"></param>
        public void addNode(IntPtr obj, int jarg1, double jarg2, double jarg3, double jarg4)
        {
            ((SML_AddNode)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_AddNode"), typeof(SML_AddNode)))(obj, jarg1, jarg2, jarg3, jarg4, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Sets the gravity direction as three components; the native side uses them for dead
        /// loads.
        /// </summary>
        public void setGravityAxis(IntPtr obj, double jarg1, double jarg2, double jarg3)
        {
            ((SML_SetGravityAxis)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_SetGravityAxis"), typeof(SML_SetGravityAxis)))(obj, jarg1, jarg2, jarg3, ref error);
            if (error > 0)
                throw new SolverException(error);
        }

        /// <summary>
        /// Creates a new instance of the solver.
        /// </summary>
        /// <returns></returns>
        public IntPtr createModel()
        {
            // Returns a new native model handle with no error code. Every other method takes this
            // handle as obj, and the caller owns it until it is passed to DestroyModel.
            return ((SML_CreateModel)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_CreateModel"), typeof(SML_CreateModel)))();
        }

        /// <summary>
        /// This call has no error parameter, so it never throws, and a rejected value cannot be
        /// detected here.
        /// </summary>
        public void localCoordinateType(IntPtr obj, int param)
        {
            ((SML_LocalCoordinateType)Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(pDll, "SML_LocalCoordinateType"), typeof(SML_LocalCoordinateType)))(obj, param);
        }

        #region Delegates
        /// <summary>
        /// Every delegate is Cdecl to match the native exports. A different calling convention
        /// would unbalance the stack on return. Each wrapper resolves its entry point by name with
        /// GetProcAddress and builds a new delegate on every call; a name that is not exported
        /// gives a null pointer, and GetDelegateForFunctionPointer then throws.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        delegate void SML_AddBar(IntPtr obj, int jarg1, int jarg2, int jarg3, double jarg4, ref int error);

        /// <summary>
        /// The last ref int is the error code even though it is named jarg22. C# bool parameters
        /// marshal by default as a 4-byte Win32 BOOL, so the native side must take a 4-byte integer
        /// for jarg20 and jarg21.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddBarLoad(IntPtr obj, int jarg1, int jarg2, double jarg3, double jarg4, double jarg5, double jarg6, double jarg7, double jarg8, double jarg9, double jarg10, double jarg11, double jarg12, double jarg13, double jarg14, double jarg15, double jarg16, double jarg17, double jarg18, double jarg19, bool jarg20, bool jarg21, ref int jarg22);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddCladding(IntPtr obj, int id, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddDeadLoad(IntPtr obj, int id, int caseId, double factor, ref int error);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddDeadLoadCladding(IntPtr obj, int id, int caseId, double factorX, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddDeadLoadSupport(IntPtr obj, int nodeId, ref int errorCode);

        /// <summary>
        /// The bool jarg3 is marshalled as a 4-byte BOOL, and jarg4 is the error code.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddGlazingBlock(IntPtr obj, int jarg1, double jarg2, bool jarg3, ref int jarg4);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddLimitDeflectionMullion(IntPtr obj, int id, double absLimit, double relLimit, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddLimitDeflectionTransom(IntPtr obj, int id, double absLimitDead, double relLimitDead, double relLimitWind, ref int errorCode);

        /// <summary>
        /// jarg4 is a 4-byte BOOL and jarg5 is the error code.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddLimitDisplacement(IntPtr obj, int jarg1, double jarg2, double jarg3, bool jarg4, ref int jarg5);

        /// <summary>
        /// jarg7 is the error code; the six values before it are passed in the order of
        /// addLoadCase.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddLoadCase(IntPtr obj, int jarg1, int jarg2, double jarg3, double jarg4, double jarg5, double jarg6, ref int jarg7);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddMaterial(IntPtr obj, int jarg1, double jarg2, double jarg3, double jarg4, double jarg5, ref int error);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddMullion(IntPtr obj, int jarg1, int jarg2, int jarg3, double jarg4, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddNode(IntPtr obj, int jarg1, double jarg2, double jarg3, double jarg4, ref int error);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddNode2Cladding(IntPtr obj, int id, double x, double y, double z, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddNodeLoad(IntPtr obj, int id, int caseId, double angleX, double angleY, double angleZ, double Fx, double Fy, double Fz, double Mx, double My, double Mz, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddPointLoad(IntPtr obj, int id, int caseId, double distance, double angleX, double angleY, double angleZ, double Fx, double Fy, double Fz, double Mx, double My, double Mz, bool localCoordinate, ref int errorCode);

        /// <summary>
        /// Twelve bools, six for each end of the bar, each marshalled as a 4-byte BOOL. The first
        /// six are for end 1 and the last six for end 2.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddReleases(IntPtr obj, int id, bool jointUX1, bool jointUY1, bool jointUZ1, bool jointRX1, bool jointRY1, bool jointRZ1, bool jointUX2, bool jointUY2, bool jointUZ2, bool jointRX2, bool jointRY2, bool jointRZ2, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddSection(IntPtr obj, int jarg1, double jarg2, double jarg3, double jarg4, double jarg5, double jarg6, double jarg7, double jarg8, ref int error);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddSnowLoadCladding(IntPtr obj, int jarg1, int jarg2, double jarg3, ref int errorCode);

        /// <summary>
        /// Parameter order is three doubles, six bools and six doubles; the native export must use
        /// the same order and 4-byte BOOL for the flags.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddSupport(IntPtr obj, int jarg1, double jarg2, double jarg3, double jarg4, bool jarg5, bool jarg6, bool jarg7, bool jarg8, bool jarg9, bool jarg10, double jarg11, double jarg12, double jarg13, double jarg14, double jarg15, double jarg16, ref int error);

        /// <summary>
        /// isLocal_ is marshalled as a 4-byte BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddSurfaceLoadCladding(IntPtr instance, int indexCladding, int indexCase, double Fx, double Fy, double Fz, bool isLocal_, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddTransom(IntPtr obj, int id, int idNode1, int idNode2, double gamma, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddWindLoadCladding(IntPtr obj, int jarg1, int jarg2, double jarg3, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_AddWindLoadSupport(IntPtr obj, int nodeId, double angleX, double angleY, double angleZ, ref int errorCode);

        /// <summary>
        /// isStability is passed by reference as a 4-byte BOOL, so the native side can both read
        /// and write it. jarg1 is the error code.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_Calculate(IntPtr obj, ref bool isStability, ref int jarg1);

        /// <summary>
        /// This export takes no error code, so destroyModel cannot report a failure.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_DestroyModel(IntPtr obj);

        /// <summary>
        /// The returned int is the count; jarg1 is the error code.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate int SML_GetCombinationCount(IntPtr obj, ref int jarg1);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        delegate int SML_GetCombinationType(IntPtr instance, int indexCombination, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        delegate void SML_GetLocalCoordSystem(IntPtr instance, int barId,
                                                          ref double originX, ref double originY, ref double originZ,
                                                          ref double x1, ref double x2, ref double x3, ref double y1, ref double y2, ref double y3, ref double z1, ref double z2, ref double z3, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_GetResultDisplacement(IntPtr obj, int jarg1, int jarg2, double jarg3, bool jarg4, ref double jarg5, ref double jarg6, ref double jarg7, ref int jarg8);

        /// <summary>
        /// The array delegates take raw pointers. Each output buffer must hold at least sizeVector
        /// doubles, and the buffers must stay pinned for the whole native call.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        unsafe delegate void SML_GetResultDisplacementArray(IntPtr instance,
                                                          int barId, int indexCombination, bool InLocalCoordinate, int sizeVector,
                                                          double* coorRelative, double* outDispX, double* outDispY, double* outDispZ, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_GetResultForce(IntPtr obj, int jarg1, int jarg2, double jarg3, ref double jarg4, ref double jarg5, ref double jarg6, ref double jarg7, ref double jarg8, ref double jarg9, ref int jarg10);

        /// <summary>
        /// Each of the six output buffers and coorRelative must hold at least sizeVector doubles.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        unsafe delegate void SML_GetResultForceArray(IntPtr instance,
                                                          int barId, int indexCombination, int sizeVector,
                                                          double* coorRelative,
                                                          double* outFX, double* outFY, double* outFZ, double* outMX, double* outMY, double* outMZ,
                                                          ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_GetResultForceByIndex(IntPtr obj, int jarg1, int jarg2, int jarg3, ref double jarg4, ref double jarg5, ref double jarg6, ref double jarg7, ref double jarg8, ref double jarg9, ref int jarg10);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_GetResultMinimumSection(IntPtr obj, int barId, ref double minIx, ref double minIy, ref double minIz, ref double minW1, ref double minW2, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        delegate void SML_GetResultRatioForDisplacement(IntPtr instance, int barId,
                                                         ref double ratio1, ref double ratio2,
                                                         ref double disp1, ref double disp2,
                                                         ref double dispLimit1, ref double dispLimit2,
                                                         ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_GetResultRatioForStress(IntPtr obj, int barId, int type, ref double ratio, ref double stress, ref double stressLimit, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_GetResultReaction(IntPtr obj, int jarg1, int jarg2, ref double jarg3, ref double jarg4, ref double jarg5, ref double jarg6, ref double jarg7, ref double jarg8, ref int jarg9);

        /// <summary>
        /// The four output buffers and coorRelative must each hold at least sizeVector doubles.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        unsafe delegate void SML_GetResultStressArray(IntPtr instance,
                                                          int barId, int indexCombination, int sizeVector,
                                                          double* coorRelative,
                                                          double* outAxial, double* outShear, double* outBending, double* outTorsion,
                                                          ref int errorCode);

        /// <summary>
        /// The returned int is the division count; jarg2 is the error code.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate int SML_GetResultsNumberOfDivision(IntPtr obj, int jarg1, ref int jarg2);

        /// <summary>
        /// The returned double is the position; jarg3 is the error code.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate double SML_GetResultsPosition(IntPtr obj, int jarg1, int jarg2, ref int jarg3);

        /// <summary>
        /// jarg2 is passed as a pointer to the first double, and jarg3 is the count given to the
        /// native side.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_GetResultsPositions(IntPtr obj, int jarg1, ref double jarg2, int jarg3, ref int jarg4);

        /// <summary>
        /// Takes no arguments and reports no error; a failure can only show as the returned handle.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate IntPtr SML_CreateModel();

        /// <summary>
        /// The string is marshalled as ANSI by default.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate IntPtr SML_CreateModelWithRecorder(String jarg1);

        /// <summary>
        /// No error parameter, unlike almost every other export.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_LocalCoordinateType(IntPtr obj, int a);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetBarLimitDisplacement(IntPtr obj, int jarg1, int jarg2, ref int jarg3);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetBarLoad(IntPtr obj, int jarg1, int jarg2, ref int jarg3);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetBarMaterial(IntPtr obj, int jarg1, int jarg2, ref int jarg3);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetBarReleases(IntPtr obj, int jarg1, int jarg2, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetBarSection(IntPtr obj, int jarg1, int jarg2, ref int jarg3);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetCladdingGlazingBlock(IntPtr obj, int jarg1, int jarg2, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetCladdingLoad(IntPtr obj, int id, int claddingId, ref int errorCode);

        /// <summary>
        /// jarg2 is the fixed flag, marshalled as a 4-byte BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetExpansionJoint(IntPtr obj, int jarg1, bool jarg2, ref int errorCode);

        /// <summary>
        /// The last parameter is the error code even though it is named jarg5.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetGravityAxis(IntPtr obj, double jarg1, double jarg2, double jarg3, ref int jarg5);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetMullionMaterial(IntPtr obj, int id, int materialId, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetMullionSection(IntPtr obj, int id, int sectionId, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetNodeLoad(IntPtr obj, int jarg1, int jarg2, ref int jarg3);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetResultsDivision(IntPtr obj, int division, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetSupport(IntPtr obj, int jarg1, int jarg2, ref int jarg3);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetTransomMaterial(IntPtr obj, int id, int materialId, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_SetTransomSection(IntPtr obj, int id, int sectionId, ref int errorCode);

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private delegate void SML_ValidateCladding(IntPtr obj, int id, ref int errorCode);
        #endregion
    }
}
