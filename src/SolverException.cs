/*
 * Exception that carries a solver error code together with its message text, which callers read
 * through getMsg.
 */
using System;

namespace Solver_FEA_2D
{
    public class SolverException : Exception
    {
        private int code;
        private string msg;

        public SolverException(int code)
        {
            this.code = code;
            msg = SolverErrors.getErrorMsg(code);
        }

        /// <summary>
        /// In this text-only form the code field keeps its default of 0.
        /// </summary>
        public SolverException(string msg)
        {
            this.msg = msg;
        }

        public String getMsg()
        {
            return msg;
        }

    }
}
