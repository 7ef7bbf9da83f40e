/*
 * Defines the data for showing a contact. ContactCommandData pairs a command type with its value.
 * ContactViewData holds a contact's value and type, with its commands in an ObservableCollection
 * that raises change notifications when commands are added or removed.
 */
using System.Collections.ObjectModel;

namespace TelroVo.Legal.Mobile.Models.Identities
{
    public class ContactCommandData
    {
        public ContactCommandType CommandType { get; set; }
        public string Value { get; set; }

        public ContactCommandData() { }

        public ContactCommandData(ContactCommandType commandType, string value)
        {
            CommandType = commandType;
            Value = value;
        }
    }

    public class ContactViewData
    {
        public string Value { get; set; }
        public ContactType Type { get; set; }
        public ObservableCollection<ContactCommandData> CommandData { get; set; }
    }

}
