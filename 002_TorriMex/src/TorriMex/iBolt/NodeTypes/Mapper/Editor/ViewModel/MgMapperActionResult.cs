/*
 * A read-only result of a mapper action, holding its result type, description, error code and
 * severity. All four values are set by the constructor and cannot change afterwards.
 */
using TorriMex.Common.Controls.MgTreeMapper.Models;

namespace TorriMex.iBolt.NodeTypes.Mapper.Editor.ViewModel
{
    public class MgMapperActionResult : IMgMapperActionResult
    {
        /// <summary>
        /// The errorCode argument is exposed as Error, and no value is validated.
        /// </summary>
        public MgMapperActionResult(MgMapperActionResultType resultType, string description, int errorCode, int severity)
        {
            this.Result = resultType;
            this.Description = description;
            this.Error = errorCode;
            this.Severity = severity;
        }

        public MgMapperActionResultType Result
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }

        public int Error
        {
            get;
            private set;
        }

        public int Severity
        {
            get;
            private set;
        }

    }
}
