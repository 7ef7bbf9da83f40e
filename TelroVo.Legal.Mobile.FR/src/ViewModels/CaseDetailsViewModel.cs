/*
 * Loads case details through the shared case service, casts them to the French model, and derives
 * the court-section and general-title visibility from its court case. Any exception is passed to
 * the base error display instead of propagating.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.FR.Models;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Services;
using CaseDetailsBase = TelroVo.Legal.Mobile.ViewModels.CaseDetailsViewModel;

namespace TelroVo.Legal.Mobile.FR.ViewModels
{
	public class CaseDetailsViewModel : CaseDetailsBase
	{
		private TelroVo.Legal.Mobile.FR.Models.CaseDetails caseDetails = new TelroVo.Legal.Mobile.FR.Models.CaseDetails();
		public TelroVo.Legal.Mobile.FR.Models.CaseDetails CaseDetails { get => this.caseDetails; set => this.SetProperty(ref this.caseDetails, value); }

		public CaseDetailsViewModel(CaseService caseService, IAuthorizationService authorizationService)
			: base(caseService, authorizationService)
		{ }

		protected override async Task LoadCaseDetailsAsync(long caseId)
		{
			try
			{
				TelroVo.Legal.Mobile.Models.CaseDetails commonDetails = await this.caseService.GetCaseDetailsAsync(caseId);
				// The as-cast gives null when the service returns a base-only model. The
				// visibility check treats that null as hidden.
				this.CaseDetails = commonDetails as TelroVo.Legal.Mobile.FR.Models.CaseDetails;
				bool showCourtInfo = SetShowCourtInfoVisibility(this.CaseDetails);
				this.ShowCourtInfo = showCourtInfo;
				// Both flags take one result, so the general title appears only when court info
				// does.
				this.ShowTitleGeneral = showCourtInfo;
			}
			catch (Exception ex)
			{
				await this.ShowErrorAsync(ex, ex.Message);
			}
		}

		protected virtual bool SetShowCourtInfoVisibility(TelroVo.Legal.Mobile.FR.Models.CaseDetails caseDetails)
		{
			// One non-empty field, or a court type other than Undefined, is enough to show the
			// section. For example, a case with only a case number still returns true.
			if (caseDetails?.CourtCase != null)
			{
				// a check if there is really something, for example some of information, 
				// or type is not none
				if (!string.IsNullOrEmpty(caseDetails.CourtCase.CourtName) ||
					!string.IsNullOrEmpty(caseDetails.CourtCase.CourtCaseNumber) ||
					!string.IsNullOrEmpty(caseDetails.CourtCase.ChamberEmail) ||
					!caseDetails.CourtCase.CourtType.Equals(CourtType.Undefined))
				{
					return true;
				}
			}

			return false;
		}
	}
}
