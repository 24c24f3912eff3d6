/*
 * Builds an XmlSerializationHowTo.EVNT from an EventStruct and keeps it in EventUniPaas. It
 * creates the nested Event, EventType and PublicObject objects, sets FORCE_EXIT and the event type
 * to "N", then copies the description and id. The steps must stay in this order, because the later
 * ones write into objects the first one creates.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class EventLogic
    {
        public XmlSerializationHowTo.EVNT EventUniPaas = null;
        public EventLogic(EventStruct eventStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(eventStructGet);
        }
        private void CreateClass()
        {
            EventUniPaas = new XmlSerializationHowTo.EVNT();
            EventUniPaas.Event = new XmlSerializationHowTo.Event();
            EventUniPaas.Event.EventType = new XmlSerializationHowTo.VAL_STRING_TYPE();
            EventUniPaas.Event.PublicObject = new XmlSerializationHowTo.PUBLIC_OBJECT_TYPE();
        }
        private void InitDefault()
        {
            EventUniPaas.FORCE_EXIT = "N";
            EventUniPaas.Event.EventType.val = "N";
        }

        private void UpdateData(EventStruct eventStructGet)
        {
            EventUniPaas.DESC = eventStructGet.Desc;
            EventUniPaas.id = eventStructGet.Id;
        }
    }
}
