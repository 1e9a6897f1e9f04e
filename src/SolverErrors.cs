/*
 * Maps integer solver error codes to readable messages through one static array whose index is the
 * code, so getErrorMsg can turn a code raised elsewhere, for example by SolverException, into
 * text. Codes inside the array return their entry as written, and any other code returns a
 * generated "error code: N" string instead of throwing.
 */
using System;

namespace Solver_FEA_2D
{
    public class SolverErrors
    {
        /// <summary>
        /// An entry's position is its error code, so inserting, removing or reordering entries
        /// changes the message that every existing code maps to. The blank lines only group related
        /// entries and do not affect numbering. For example, index 0 is "No error", 2 is the
        /// gravity axis message and 7 is "Node already exists in the system". Later entries hold a
        /// constant-style name, tab characters and a slash-marked description inside one string,
        /// and that whole string is returned unchanged.
        /// </summary>
        private static String[] SolverError =
        {
            "No error",

		    "Unknown error",
            "Incorrect of garavity axis",

		    "Bar id already exist in system",
		    "Bar of input id doesn't exist in the system",
		    "Node start doesn't exist in the system",
            "Node end doesn't exist in the system",

		    "Node already exists in the system",
		    "Node doesn't exist in the system",

            "Material already exists in the system",
            "Material doesn't exist in the system",

            "Parameter E is out of range [must be > 0]",
            "Parameter POISSON is out of range [must be > 0]",
            "Parameter RESISTANCE is out of range [must be > 0]",
	
            "Section already exists in the system",
		    "Section doesn't exist in the system",

            "exp_SECTION_INCORRECT_SURFACE,\t\t\t//Parameter is out of range [must be > 0]",
            "exp_SECTION_INCORRECT_INTERIA_MOMENTX,\t//Parameter is out of range [must be > 0]",
            "exp_SECTION_INCORRECT_INTERIA_MOMENTY,\t//Parameter is out of range [must be > 0]",
            "exp_SECTION_INCORRECT_INTERIA_MOMENTZ,\t//Parameter is out of range [must be > 0]",
            "exp_SECTION_INCORRECT_WY,\t\t\t\t//Parameter is out of range [must be > 0]",
            "exp_SECTION_INCORRECT_WZ,\t\t\t\t//Parameter is out of range [must be > 0]",


		    "exp_LOAD_OF_ID_NOT_EXIST,\t\t\t\t//Load doesn't exist in the system",
		    "exp_LOAD_OF_ID_EXIST,\t\t\t\t\t//Load already exists in the system",
		
		    "exp_LOAD_CASE_OF_ID_EXIST,\t\t\t\t//Load case already exists in the system",
		    "exp_LOAD_CASE_OF_ID_NOT_EXIST,\t\t\t//Load case doesn't exist in the system",
		    "exp_LOAD_CASE_INCORRECT_FACTOR,\t\t\t//Parameter is out of range [must be > 0]",
		
		    "exp_GLAZINGBLOCK_OF_ID_NOT_EXIST,\t\t//Glazing blocks doesn't exist in the system",
		    "exp_GLAZINGBLOCK_OF_ID_EXIST,\t\t\t//Glazing blocks already exists in the system",
		
		    "exp_SUPPORT_OF_ID_NOT_EXIST,\t\t\t//Support doesn't exist in the system",
		    "exp_SUPPORT_OF_ID_EXIST,\t\t\t\t//Support already exists in the system",
		
		    "exp_CLADDING_OF_ID_EXIST,\t\t\t\t//Contour already exists in the system",
		    "exp_CLADDING_OF_ID_NOT_EXIST,\t\t\t//Contour does not exists in the system",
		    
            "exp_GEOM_PANEL_PLANE,\t\t\t\t\t//Panel doesn't a plane. Some vertex has been defined wrong!",
            "exp_GEOM_PANEL_CROSS,\t\t\t\t\t//Panel doesn't a plane. Edges of panel cross",
            "exp_GEOM_BAR_SUPERPOSITION,\t\t\t\t//Superposition of bars",
            "exp_GEOM_PANEL_SUPERPOSITION,\t\t\t//Superposition of panels",
		
		    "exp_FEM_RENUMERATION_NOT_FOUND,\t\t\t//Error accurred durring renumeration in FEM system",
		    "exp_FEM_RENUMERATION_MORE_CONSTRUCTIONS,//Exist more than one model.",
		    "exp_FEM_ELEMENT_WRONG_GENERATED,\t\t//Element in FEM system has been genereted wrong",
		    "exp_FEM_SOLVER_WRONG_LOADCASE,\t\t\t//Error accurred in load case calculations",
		    "exp_FEM_SOLVER_WRONG_COUNTING,\t\t\t//Wrong number of solver model",
		    "exp_FEM_SOLVER_WRONG_PHYSICAL_MEMORY,\t//Problem with memory needed for calculation",
		    "exp_FEM_SOLVER_WRONG_GEOMETRY,\t\t\t//Wrong geometry of FEM model",
		    "exp_FEM_SOLVER_WRONG_STABILITY,\t\t\t//Construction (model) is not stability",
		    "exp_FEM_SOLVER_UNKNOW_ERROR,\t\t\t// Unknow error in FEM system",
		
		    "exp_FACE_DOES_NOT_GENERATED,\t\t\t//Cladding has not been generated",
		    "exp_FACE_NOT_SEGREGATION,\t\t\t\t//Cladding calculator can not calculate",
		    "exp_FACE_SUBFACE_NOT_SEGREGATION,\t\t//Cladding calculator can not calculate",
		    "exp_FACE_AREA_NOT_EXIST,\t\t\t\t//Cladding calculator can not calculate",
		    "exp_FACE_UNKNOWN_ERROR,\t\t\t\t\t//Unknown error in cladding generator",
			
		    "exp_GEOMETRY_NODE_ALONE,\t\t\t\t//Node in model is alone",
		    "exp_GEOMETRY_APART_CONSTRUCTION,\t\t//Defined model consist with many seperated models",
		    "exp_GEOMETRY_NODES_NOT_EXIST,\t\t\t//Node not exist in system.",
		    "exp_GEOMETRY_BARS_NOT_EXIST,\t\t\t//Bar not exist in system.",
		    "exp_GEOMETRY_CROSS_CONTOUR,\t\t\t\t//Contour doesn't a plane. Some vertex has been defined wrong!",
		    "exp_GEOMETRY_PLAIN_CONTOUR,\t\t\t\t//Contour doesn't a plane. Edges of contour cross",
		
		    "exp_COMBINATION_WRONG_INDEX,\t\t\t//Index of combination is wrong ",
		
		    "exp_DIVISION_WRONG_NUMBER,\t\t\t\t//Parameter is out of range [must be > 2]",
		
		    "exp_DISPLACEMENT_OF_ID_EXIST,\t\t\t//Displacement already exist in system",
		    "exp_DISPLACEMENT_OF_ID_NOT_EXIST,\t\t//Displacement doesn't exist in the system",
		    "exp_DISPLACEMENT_INCORRECT_VALUE,\t\t//Parameter is out of range [must be > 0]",
		
		    "exp_CALCULATE_OPTION_INCORRECT_DISTANCE,//Parameter is out of range [must be >= 0 and <= 1]",
		
		    "exp_RELEASES_OF_ID_EXIST,\t\t\t\t//Release already exist in system",
		    "exp_RELEASES_OF_ID_NOT_EXIST,\t\t\t//Release doesn't exist in the system",
		
		    "exp_RESULTS_WRONG_SIZE_VECTOR,\t\t\t//Wrong size of results vector",
		    "exp_RESULTS_WRONG_NODE_ID_SUPP,\t\t\t//Wrong node id for reaction",

        };

        /// <summary>
        /// Returns a message for any int without throwing, so callers can pass a code straight
        /// through without checking it first, including negative codes or codes past the end of the
        /// table.
        /// </summary>
        public static string getErrorMsg(int code)
        {
            // Both bounds are checked because a negative value, or one at or past Length, would
            // index outside the array. For example, code 1 returns "Unknown error", code -1
            // returns "error code: -1", and a code equal to Length returns "error code: " followed
            // by that number.
            if(code >=0 && code < SolverError.Length)
              return SolverError[code] ;
            else
              return "error code: " + code;
        }



    }
}
