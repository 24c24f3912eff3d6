using System;
using System.Reflection;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.test;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// Opens the configuration screen of a component or trigger step: creates the screen class the
    /// step's namespace names, hands it the configuration and passes its save and cancel on. An
    /// iBComponent edits the iBStepConfigInfo itself and is saved with it; the other screens save
    /// the configuration node they were given.
    /// </summary>
    public class iBComponentFactory
    {
        private readonly iBStepConfigInfo configInfo;
        private readonly iBStep stepReference;

        public event SaveData onSave;
        public event CancelData onCancel;

        public iBComponentFactory(iBStepConfigInfo configInfo, iBStep stepReference)
        {
            this.configInfo = configInfo;
            this.stepReference = stepReference;
        }

        public void ShowConfiguration()
        {
            ShowConfiguration(null);
        }

        /// <summary>
        /// With navigation data, a screen that offers MoveTo(NavigateArgs) is moved there before
        /// it opens.
        /// </summary>
        public void ShowConfiguration(NavigateArgs navigationData)
        {
            string typeName = stepReference.iBoltNameSpaceType;
            Type screenType = FindType(typeName);
            if (screenType == null)
            {
                throw new InvalidOperationException("No configuration screen " + typeName);
            }
            // A screen with an (iBStep, iBStepConfigInfo) constructor, such as DAMView, is created with them.
            ConstructorInfo withStep = screenType.GetConstructor(new[] { typeof(iBStep), typeof(iBStepConfigInfo) });
            IiBGeneric screen = (IiBGeneric)(withStep != null ? withStep.Invoke(new object[] { stepReference, configInfo }) : Activator.CreateInstance(screenType));
            iBComponent component = screen as iBComponent;
            SaveData save;
            if (component != null)
            {
                component.SetConfigData(stepReference, configInfo);
                save = (data, isDirty) => Save(configInfo, true);
            }
            else
            {
                // The HTTP trigger reads the step's cloned configuration on its first open.
                stepReference.ClonedConfigXML = configInfo.ConfigXML;
                screen.SetXMLData(configInfo.ConfigXML, stepReference);
                save = Save;
            }
            AddHandler(screen, "onSave", save);
            AddHandler(screen, "onCancel", new CancelData(Cancel));

            if (navigationData != null)
            {
                MethodInfo moveTo = screenType.GetMethod("MoveTo", new[] { typeof(NavigateArgs) });
                if (moveTo != null)
                {
                    moveTo.Invoke(screen, new object[] { navigationData });
                }
            }
            screen.ShowConfiguration();
        }

        private SaveStatus Save(object data, bool isDirty)
        {
            return onSave != null ? onSave(data, isDirty) : SaveStatus.OK;
        }

        private void Cancel()
        {
            if (onCancel != null)
            {
                onCancel();
            }
        }

        private static void AddHandler(object screen, string eventName, Delegate handler)
        {
            EventInfo info = screen.GetType().GetEvent(eventName);
            if (info != null)
            {
                info.AddEventHandler(screen, handler);
            }
        }

        private static Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            Type type = typeof(iBComponentFactory).Assembly.GetType(typeName);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
