/*
 * Extends the shared court case with code and name pairs for orden, materia, typology and
 * proceeding type, plus proceeding, appeal and execution numbers, pieza data, and a link to an
 * origin case whose reference and name form one display string.
 */
namespace TelroVo.Legal.Mobile.ES.Models
{
    public class CourtCase : Mobile.Models.CourtCase
    {
        public string CourtTypeEx { get; set; }
        public string OrdenCode { get; set; }
        public string OrdenName { get; set; }
        public string MateriaCode { get; set; }
        public string MateriaName { get; set; }
        public string TypologyCode { get; set; }
        public string TypologyName { get; set; }
        public string TypeOfProceedingCode { get; set; }
        public string TypeOfProceedingName { get; set; }
        public string NumberOfProceeding { get; set; }
        public string NumberOfAppeal { get; set; }
        public string NumberOfExecution { get; set; }
        public bool? IsPieza { get; set; }
        public string NrPieza { get; set; }
        public long? OriginCaseId { get; set; }
        public string OriginCaseName { get; set; }
        public string OriginCaseReference { get; set; }
        /// <summary>
        /// If both parts are null the result is a single space, so the visibility check tests it
        /// with IsNullOrWhiteSpace.
        /// </summary>
        public string OriginReferenceName => OriginCaseReference + " " + OriginCaseName;
    }
}
