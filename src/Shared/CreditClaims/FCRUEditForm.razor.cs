/*
 * Holds the state of a Blazor form component and declares no methods. It keeps fields for
 * communication, query, validation-report and CIS child components, visibility flags for each
 * panel, loading and popover flags, two uploaded browser files, bulk-download counters and typed
 * MudBlazor tables. Every field starts at its default, so flags are false and references null
 * until assigned.
 */
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Communication;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims
{
    public partial class FCRUEditForm : ComponentBase
    {
        CommunicationEdit CommunicationEdit;
        CommunicationView CommunicationView;
        CommunicationDraftView CommunicationDraftView;
        QueryView QueryView;
        QueryDraftView QueryDraftView;
        ValidationReportDrawer ValidationReportDrawer;
        CIS.CISViewDrawer CISViewDrawer;
        /// <summary>
        /// Public, so code outside the class can set these visibility flags directly.
        /// </summary>
        public bool viewProjectPINDetails;
        public bool viewProjectCalibration;
        public bool viewMINSCertificates;
        public bool viewAuditorCommunication;
        public bool viewAuditorCommunicationView;
        public bool viewCommunicationDraftView;
        public bool viewQueryView;
        public bool viewQueryDraftView;
        public bool viewMeasurementsView;
        public bool viewGHGCalculations;
        public bool viewValidationReport;
        public bool viewCIS;
        bool isLoadingCommunications;
        bool isLoadingCis;
        bool isOpenPopover;
        bool isOpenPopoverVerify;
        /// <summary>
        /// Uploaded files stay null until a file is assigned.
        /// </summary>
        public IBrowserFile Report;
        public IBrowserFile Comments;
        bool visible;
        #region Zipping and bulk Images Downloader
        /// <summary>
        /// Protected, so derived components can read and update these counters.
        /// </summary>
        protected int TotalCountOfBlobs = 0;
        protected int DownloadedBlobs = 0;
        #endregion
        private int totalCount = 0;
        #region CommunicationTable
        /// <summary>
        /// Each table is typed by its row model, so its rows are AuditorCommunication or
        /// CarbonIntensityScore items.
        /// </summary>
        private MudTable<AuditorCommunication> _table;
        private MudTable<CarbonIntensityScore> _tableCis;
        #endregion
    }
}
