/*
 * Wraps one Appointment for display as an agenda list row, with flags marking a header row and an
 * empty row.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// Classe utilizzata per la visualizzazione del dettagli dell'appuntamento
    /// </summary>
    [WKModel("AgendaAppointment")]
    public class AgendaAppointment : ListItemBase
    {
        /// <summary>
        /// Starts with a new Appointment so bindings on App fields have an object to read before
        /// one is assigned.
        /// </summary>
        public Appointment App { get; set; } = new Appointment();

        private bool isHeaderElement;
        public bool IsHeaderElement { get => isHeaderElement; set => SetProperty(ref isHeaderElement, value); }

        /// <summary>
        /// Starts true, so a row counts as empty until code sets this to false.
        /// </summary>
        private bool isEmpty = true;
        public bool IsEmpty{ get => isEmpty; set => SetProperty(ref isEmpty, value); }

    }
}
