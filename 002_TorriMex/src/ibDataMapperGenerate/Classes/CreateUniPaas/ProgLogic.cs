/*
 * Holds the top-level application object that is written out to a file, with its header filled in,
 * a repository of data sources and one program task. The constructor builds the nested header and
 * repository objects and then sets fixed header values. Data sources are appended through
 * AddDataSource, and one TaskLogic is attached through the Task property. Ser then writes the
 * whole object graph to the given file, so it has to run after everything is attached.
 */
using System.Collections.Generic;
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class ProgLogic
    {
        #region Public Var

        public Application ApplicationUniPaas;

        /// <summary>
        /// Backing list for DataSourceRepository.DataObjects; changes made straight to this list
        /// show up only after the next AddDataSource call.
        /// </summary>
        public List<XmlSerializationHowTo_D_S.DataObjectType> DataSourceUniCollection = new List<XmlSerializationHowTo_D_S.DataObjectType>();

        #endregion

        #region "Fun"

        /// <summary>
        /// Passes the whole application object and the file path to Util_old.ToXml, so anything
        /// attached after this call is missing from the written file.
        /// </summary>
        public void Ser(string file)
        {
            Util_old.ToXml(ApplicationUniPaas, file, false);
        }

        #region Pro

        private TaskLogic localTask;

        /// <summary>
        /// Setting the task replaces the single task in ProgramsRepository.Programs. Assigning null
        /// throws, because the setter reads TaskUniPaas from the new value.
        /// </summary>
        public TaskLogic Task
        {
            get { return localTask; }
            set
            {
                localTask = value;
                ApplicationUniPaas.ProgramsRepository.Programs.Task = Task.TaskUniPaas;
            }
        }
        #endregion Pro

        /// <summary>
        /// Rebuilds the DataObjects array from the list on each call, so two calls leave two data
        /// objects in the order they were added.
        /// </summary>
        public void AddDataSource(DataSourceLogic dataSource)
        {
            DataSourceUniCollection.Add(dataSource.DataSourceUniPaas);
            ApplicationUniPaas.DataSourceRepository.DataObjects = DataSourceUniCollection.ToArray();
        }

        #endregion

        #region "utl"

        public ProgLogic()
        {
            CreateClass();
            InitDefault();
            UpdateData();
        }

        /// <summary>
        /// Has to run first, because InitDefault writes into the header wrappers created here.
        /// </summary>
        private void CreateClass()
        {
            ApplicationUniPaas = new Application();
            ApplicationUniPaas.DataSourceRepository = new XmlSerializationHowTo_D_S.ApplicationDataSourceRepository();
            ApplicationUniPaas.Header = new ApplicationHeaderType();
            ApplicationUniPaas.Header.Version = new VersionType();
            ApplicationUniPaas.Header.APPLICATION = new Y_N_EXP_TYPE();
            ApplicationUniPaas.Header.WithIsn = new Y_N_EXP_TYPE();
            ApplicationUniPaas.Header.Exe = new ApplicationHeaderTypeExe();
            ApplicationUniPaas.Header._InternalTask = new VAL_STRING_TYPE();
            ApplicationUniPaas.Header.IsRoot = new VAL_STRING_TYPE();
            ApplicationUniPaas.Header.InIndex = new VAL_STRING_TYPE();
            ApplicationUniPaas.Header.WITH_MODELS = new Y_N_EXP_TYPE();
            ApplicationUniPaas.Header.MAIN_PRG_VARS = new VAL_INT_TYPE();
            ApplicationUniPaas.Header.MAIN_PRG_DSPS = new VAL_INT_TYPE();
            ApplicationUniPaas.Header.Arguments = new ApplicationHeaderTypeArguments();
            ApplicationUniPaas.ProgramsRepository = new ApplicationProgramsRepository();
            ApplicationUniPaas.ProgramsRepository.Programs = new ApplicationProgramsRepositoryPrograms();
            ApplicationUniPaas.ProgramsRepository.Programs.SubTaskNumber = new VAL_INT_TYPE();
        }
        private void InitDefault()
        {
            ApplicationUniPaas.Header.Version.val = "11009";
            ApplicationUniPaas.Header.APPLICATION.val = "Y";
            ApplicationUniPaas.Header.WithIsn.val = "N";
            // valSpecified is set even though val is 0, so the zero is marked as a set value
            // rather than left unflagged.
            ApplicationUniPaas.Header.MAIN_PRG_VARS.val = 0;
            ApplicationUniPaas.Header.MAIN_PRG_VARS.valSpecified = true;
            ApplicationUniPaas.Header.MAIN_PRG_DSPS.val = 1;
            ApplicationUniPaas.Header.MAIN_PRG_DSPS.valSpecified = true;
            ApplicationUniPaas.Header.Arguments.START = "2";
            ApplicationUniPaas.Header.Arguments.END = "2";
        }
        private void UpdateData()
        {
        }
        #endregion
    }
}
