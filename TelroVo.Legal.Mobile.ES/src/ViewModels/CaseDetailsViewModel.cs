/*
 * Loads the extended case details for a case id, decides whether the court section and general
 * title are visible, and remembers the origin case so a command can open its overview.
 * LoadCaseDetailsAsync fills both the CaseDetails property and the originCase field.
 * GotoOriginCaseCommand reads that field and does nothing until a load has found an origin case.
 * Visibility is true when any court field, or the combined origin reference, has content.
 */
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;

namespace TelroVo.Legal.Mobile.ES.ViewModels
{
    public class CaseDetailsViewModel : Mobile.ViewModels.CaseDetailsViewModel
    {
        /// <summary>
        /// Starts as an empty instance rather than null, until a load replaces it.
        /// </summary>
        private Models.CaseDetails caseDetails = new Models.CaseDetails();
        /// <summary>
        /// Built only from a positive OriginCaseId; while null, there is nothing to navigate to.
        /// </summary>
        private Models.Case originCase;

        public Models.CaseDetails CaseDetails
        {
            get => caseDetails;
            set => SetProperty(ref caseDetails, value);
        }

        public IAsyncRelayCommand GotoOriginCaseCommand { get; set; }

        public CaseDetailsViewModel(CaseService caseService, IAuthorizationService authorizationService)
            : base(caseService, authorizationService)
        {
            GotoOriginCaseCommand = new AsyncRelayCommand(GotoOriginCaseAsync);
        }

        protected override async Task LoadCaseDetailsAsync(long caseId)
        {
            try
            {
                // The as cast gives null if the service returns a non-extended object, hence the
                // null-conditional checks below.
                CaseDetails = await caseService.GetCaseDetailsAsync(caseId) as Models.CaseDetails;

                // A null OriginCaseId makes the lifted comparison false, so both null and 0 skip
                // building the origin case.
                if (CaseDetails?.CourtCase?.OriginCaseId > 0)
                {
                    originCase = new Models.Case
                    {
                        Id = CaseDetails.CourtCase.OriginCaseId.GetValueOrDefault(),
                        Name = CaseDetails.CourtCase.OriginCaseName,
                        Reference = CaseDetails.CourtCase.OriginCaseReference,
                    };
                }

                // One result drives both flags, so the court section and the general title show or
                // hide together.
                bool showCourtOrigin = SetShowCourtInfoVisibility(CaseDetails);

                ShowCourtInfo = showCourtOrigin;
                ShowTitleGeneral = showCourtOrigin;
            }
            catch (Exception ex)
            {
                // Failures are shown to the user instead of propagating, and the visibility flags
                // keep their previous values.
                await ShowErrorAsync(ex, ex.Message);
            }
        }

        private async Task GotoOriginCaseAsync()
        {
            // Nothing to open until a load has found an origin case.
            if (originCase is null)
                return;

            await NavigationService.NavigateToAsync(
                "CaseOverview",
                new CaseNavigationParameters(originCase));
        }

        /// <summary>
        /// Check whether to show the court information on the UI.
        /// </summary>
        /// <param name="caseDetails">Case details.</param>
        /// <returns>True if court information should be displayed.</returns>
        protected virtual bool SetShowCourtInfoVisibility(Models.CaseDetails caseDetails)
        {
            // A null details object or a null court case gives false.
            if (caseDetails?.CourtCase != null)
            {
                // Returns true as soon as any one of these fields has text.
                if (!string.IsNullOrEmpty(caseDetails.CourtCase.CourtName) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.OrdenName) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.MateriaName) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.TypologyName) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.TypeOfProceedingName) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.NumberOfProceeding) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.CourtCaseNumber) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.NumberOfAppeal) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.NumberOfExecution) ||
                    !string.IsNullOrEmpty(caseDetails.CourtCase.NrPieza) ||
                    !string.IsNullOrWhiteSpace(caseDetails.CourtCase.OriginReferenceName))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
