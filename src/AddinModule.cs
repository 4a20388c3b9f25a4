/*
 * Runs an Outlook add-in that puts an SMS button on appointment and meeting inspectors (as a
 * command bar button and as a ribbon button) and a settings tab in the explorer backstage. The
 * Startup handler creates the calendar helper, caches the default contacts folder items, hooks the
 * button clicks and the Reminder event, fills the backstage, and starts a 100 ms one-shot timer.
 * When that timer fires, it shows the welcome or trial-over dialog. Opening an appointment
 * inspector registers the item with SECurrentAppointments; the button opens the edit form and
 * stores its result on that entry. Backstage edits only raise a flag, and a 5 s timer sends at
 * most one save per tick. The static reminder key list and the _onItemAdd flag are shared with
 * other classes through IsReminder and InEditSMSDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;

using AddinExpress.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using Appointment.Properties;
using System.Drawing;

namespace Appointment {
	[ProgId("Appointment.AddinModule")]
	[Guid("306F8999-2BD7-4956-912D-FA789DA8EA9E")]
	// ReSharper disable once InconsistentNaming
	public partial class AddinModule : ADXAddinModule {
		/// <summary>
		/// Visual styles are enabled before the designer code builds any controls. Both exception
		/// hooks only write to Log and do not stop the exception.
		/// </summary>
		public AddinModule() {
			Application.EnableVisualStyles();

            /* Initialize Designer stuff */
            InitializeComponent();

			// This has to follow InitializeComponent, because that is where _adxRibbonButton is
			// created; before it the field is still null.
			_adxRibbonButton.Size = ADXRibbonXControlSize.Large;
			_adxRibbonButton.ImageMso = "NewCall";

			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			Application.ThreadException += Application_ThreadException;
		}

		/// <summary>
		/// Writes a banner and then the exception. The cast expects ExceptionObject to be an
		/// Exception.
		/// </summary>
		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			Log.Write("UNHANDLED EXCEPTION");
			Log.Write((Exception) e.ExceptionObject);
		}

		public static void Application_ThreadException(Object sender, System.Threading.ThreadExceptionEventArgs e) {
			Log.Write("UNHANDLED THREAD EXCEPTION");
			Log.Write(e.Exception);
		}

		/// <summary>
		/// True only while the add/edit dialog opened from the SMS button is showing.
		/// _adxCommandBarButton1_Click sets the flag just before ShowDialog and clears it
		/// afterwards or on an exception.
		/// </summary>
		public static bool InEditSMSDialog() {
			return _onItemAdd;
		}

		/// <summary>
		/// Returns the current foreground window handle as an int; ParentWindow wraps it so dialogs
		/// get an owner.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
		public static extern int GetForegroundWindow();

		#region ADX Controls

		/// <summary>
		///  Required by the Add-in Express module designer support
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Inspector command bar limited to appointment and meeting items, holding the single SMS
		/// button.
		/// </summary>
		private ADXOlInspectorCommandBar _adxOlInspectorCommandBar;
		private ADXCommandBarButton _adxCommandBarButton1;

        private ADXRibbonTab _adxRibbonTab;

        /// <summary>
        /// Group and button on the appointment inspector ribbon; the button click is routed to the
        /// same handler as the command bar button.
        /// </summary>
        private ADXRibbonGroup _adxRibbonGroup;
        private ADXRibbonButton _adxRibbonButton;

		/// <summary>
		/// One-shot timer that defers the startup dialogs until after the Startup handler has
		/// returned.
		/// </summary>
		private Timer _startTimer;

		/// <summary>
		/// Backstage controls of the explorer settings tab. Captions come from SetSettingsText and
		/// values from SetSettingsText and SetSettingsValues.
		/// </summary>
		private ADXBackstageView adxBackstageViewSettings;
		private ADXBackstageTab adxBackstageTab1;
		private ADXBackstageGroup adxBackstageGroup1;
		private ADXBackstageLabelControl adxBackstageLabelUsername;
		private ADXBackstageLabelControl adxBackstageLabelSubs;
		private ADXBackstageLabelControl adxBackstageLabelSMSUsed;
		private ADXBackstageHyperlink adxBackstageAccountLink;
		private ADXBackstageGroup adxBackstageGroupDefaults;
		private ADXBackstageEditBox adxBackstageDefaultMessage;
		private ADXBackstageDropDown adxBackstageDateFormat;
		private ADXBackstageDropDown adxBackstageTimeFormat;
		private ADXBackstageGroupButton adxBackstageGroupButtonAccount;
		private ADXBackstageLabelControl adxBackstageLabelControl5;
		private ADXBackstageLabelControl adxBackstageLabelControl6;
		private ADXBackstageLabelControl adxBackstageLabelControl7;
		private ADXBackstageImageControl adxBackstageImageControl1;
		private ADXBackstageTaskGroup adxBackstageTaskGroup2;
		private ADXBackstageTaskGroup adxBackstageTaskGroup3;
		private ADXBackstageGroup adxBackstageGroup4;
		private ADXBackstageLabelControl adxBackstageLabelVersion;
		private ADXBackstageHyperlink adxBackstageWebsiteLink;
		private ADXBackstageLabelControl adxBackstageLabelControl4;
		private ADXBackstageLabelControl adxBackstageLabelControl9;
		private ADXBackstageLabelControl adxBackstageLabelControl10;
		private ADXBackstageLabelControl adxBackstageLabelControl11;
		private ADXBackstageGroup adxBackstageGroup3;
		private ADXBackstageCheckBox adxBackstageCheckBoxDebugLog;
		private ADXBackstageGroupButton adxBackstageGroupButtonNewVersionAvailable;
		/// <summary>
		/// Delay drop-down whose item index maps to hours: 0→1, 1→2, 2→8, 3→24, 4→48, 5→72, 6→168,
		/// 7→336.
		/// </summary>
		private ADXBackstageDropDown adxBackstageDefaultDelay2;
		private ADXOutlookAppEvents adxOutlookEvents;
		/// <summary>
		/// Explorer main menu popup holding the settings button; Startup hides that button on host
		/// versions 14 and up.
		/// </summary>
		private ADXOlExplorerMainMenu _adxOlExplorerMainMenu;
		private ADXCommandBarPopup _adxCommandBarPopup;
		private ADXCommandBarButton _settingsButton;

		/// <summary>
		/// Created in Startup; calendarsTimer refreshes it.
		/// </summary>
		private SECalendar _calendars;

		/// <summary>
		///  This method is required by the Add-in Express module designer support -
		///  do not modify the content of this method with the Visual Code Editor
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this._adxOlExplorerMainMenu = new AddinExpress.MSO.ADXOlExplorerMainMenu(this.components);
            this._adxCommandBarPopup = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this._settingsButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this._adxOlInspectorCommandBar = new AddinExpress.MSO.ADXOlInspectorCommandBar(this.components);
            this._adxCommandBarButton1 = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this._adxRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this._adxRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this._adxRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxBackstageViewSettings = new AddinExpress.MSO.ADXBackstageView(this.components);
            this.adxBackstageTab1 = new AddinExpress.MSO.ADXBackstageTab(this.components);
            this.adxBackstageGroup1 = new AddinExpress.MSO.ADXBackstageGroup(this.components);
            this.adxBackstageImageControl1 = new AddinExpress.MSO.ADXBackstageImageControl(this.components);
            this.adxBackstageLabelUsername = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageLabelControl5 = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageLabelSubs = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageLabelControl6 = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageLabelSMSUsed = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageLabelControl7 = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageAccountLink = new AddinExpress.MSO.ADXBackstageHyperlink(this.components);
            this.adxBackstageTaskGroup3 = new AddinExpress.MSO.ADXBackstageTaskGroup(this.components);
            this.adxBackstageGroup4 = new AddinExpress.MSO.ADXBackstageGroup(this.components);
            this.adxBackstageGroupButtonNewVersionAvailable = new AddinExpress.MSO.ADXBackstageGroupButton(this.components);
            this.adxBackstageLabelVersion = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageWebsiteLink = new AddinExpress.MSO.ADXBackstageHyperlink(this.components);
            this.adxBackstageGroupDefaults = new AddinExpress.MSO.ADXBackstageGroup(this.components);
            this.adxBackstageDefaultMessage = new AddinExpress.MSO.ADXBackstageEditBox(this.components);
            this.adxBackstageLabelControl4 = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageDefaultDelay2 = new AddinExpress.MSO.ADXBackstageDropDown(this.components);
            this.adxBackstageLabelControl9 = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageDateFormat = new AddinExpress.MSO.ADXBackstageDropDown(this.components);
            this.adxBackstageLabelControl10 = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageTimeFormat = new AddinExpress.MSO.ADXBackstageDropDown(this.components);
            this.adxBackstageLabelControl11 = new AddinExpress.MSO.ADXBackstageLabelControl(this.components);
            this.adxBackstageGroupButtonAccount = new AddinExpress.MSO.ADXBackstageGroupButton(this.components);
            this.adxBackstageTaskGroup2 = new AddinExpress.MSO.ADXBackstageTaskGroup(this.components);
            this.adxBackstageGroup3 = new AddinExpress.MSO.ADXBackstageGroup(this.components);
            this.adxBackstageCheckBoxDebugLog = new AddinExpress.MSO.ADXBackstageCheckBox(this.components);
            //
            // adxOutlookEvents
            //
            this.adxOutlookEvents.Startup += new System.EventHandler(this.adxOutlookEvents_Startup_1);
            this.adxOutlookEvents.NewInspector += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_NewInspector);
            this.adxOutlookEvents.InspectorClose += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_InspectorClose);
            //
            //_adxOlExplorerMainMenu
            //
            this._adxOlExplorerMainMenu.CommandBarName = "Menu Bar";
            this._adxOlExplorerMainMenu.CommandBarTag = "8aed81fe-3b87-45f7-9b39-f6c062c4ebc7";
            this._adxOlExplorerMainMenu.Controls.Add(this._adxCommandBarPopup);
            this._adxOlExplorerMainMenu.Temporary = true;
            this._adxOlExplorerMainMenu.UpdateCounter = 3;
            this._adxOlExplorerMainMenu.UseForRibbon = true;
            //
            // _adxCommandBarPopup
            //
            this._adxCommandBarPopup.Caption = "adxCommandBarPopup1";
            this._adxCommandBarPopup.Controls.Add(this._settingsButton);
            this._adxCommandBarPopup.ControlTag = "7366c820-e763-42cb-8df5-35e5175e1cb8";
            this._adxCommandBarPopup.Id = 30007;
            this._adxCommandBarPopup.Temporary = true;
            this._adxCommandBarPopup.UpdateCounter = 2;
            //
            // _settingsButton
            //
            this._settingsButton.Caption = Appointment.Properties.Resources.ToolsMenuTitle;
            this._settingsButton.ControlTag = "f7785f05-5ce3-4f2e-af3c-012a0fc22332";
            this._settingsButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._settingsButton.Temporary = true;
            this._settingsButton.UpdateCounter = 3;
            this._settingsButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this._settingsButton_Click);
            //
            // _adxOlInspectorCommandBar
            //
            this._adxOlInspectorCommandBar.CommandBarName = "SMS Appointment";
            this._adxOlInspectorCommandBar.CommandBarTag = "18dd7799-44cb-439a-9484-aa76ce4d6e2d";
            this._adxOlInspectorCommandBar.Controls.Add(this._adxCommandBarButton1);
            this._adxOlInspectorCommandBar.Description = "To handle SMS Appointment services";
            this._adxOlInspectorCommandBar.ItemTypes = (AddinExpress.MSO.ADXOlInspectorItemTypes)((AddinExpress.MSO.ADXOlInspectorItemTypes.olAppointmentItem | AddinExpress.MSO.ADXOlInspectorItemTypes.olMeetingItem));
            this._adxOlInspectorCommandBar.Temporary = true;
            this._adxOlInspectorCommandBar.UpdateCounter = 7;
            //
            // _adxCommandBarButton1
            //
            this._adxCommandBarButton1.Caption = "SMS Appointment";
            this._adxCommandBarButton1.ControlTag = "51ef7eb6-c990-4b2a-9f92-56c459c1903a";
            this._adxCommandBarButton1.DescriptionText = "Add SMS Appointments";
            this._adxCommandBarButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._adxCommandBarButton1.Temporary = true;
            this._adxCommandBarButton1.UpdateCounter = 6;
            //
            //_adxRibbonTab
            //
            this._adxRibbonTab.Caption = "SMS Appointment";
            this._adxRibbonTab.Controls.Add(this._adxRibbonGroup);
            this._adxRibbonTab.Id = "adxRibbonTab_d66f6a05236e45999afb805ab9e2ba83";
            this._adxRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            //
            //_adxRibbonGroup
            //
            this._adxRibbonGroup.Caption = "SMS Appointment";
            this._adxRibbonGroup.Controls.Add(this._adxRibbonButton);
            this._adxRibbonGroup.Id = "adxRibbonGroup_83c46237c3cc4b14b7db95a011caa11c";
            this._adxRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._adxRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            //
            //_adxRibbonButton
            //
            this._adxRibbonButton.Caption = "SMS Appointment";
            this._adxRibbonButton.Id = "adxRibbonButton_26ef5e92bf7f4d1dbcfd53cf1eadbdbe";
            this._adxRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._adxRibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            // 
            // adxBackstageViewSettings
            // 
            this.adxBackstageViewSettings.Controls.Add(this.adxBackstageTab1);
            this.adxBackstageViewSettings.Id = "id_adxBackstageView";
            this.adxBackstageViewSettings.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageTab1
            // 
            this.adxBackstageTab1.Caption = "SMS Appointment";
            this.adxBackstageTab1.FirstColumn.Add(this.adxBackstageGroup1);
            this.adxBackstageTab1.FirstColumn.Add(this.adxBackstageTaskGroup3);
            this.adxBackstageTab1.FirstColumn.Add(this.adxBackstageGroup4);
            this.adxBackstageTab1.Id = "adxBackstageTab_1832c6b251984dbe9e8f8a0e49f7a816";
            this.adxBackstageTab1.InsertBeforeIdMso = "ApplicationOptionsDialog";
            this.adxBackstageTab1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxBackstageTab1.SecondColumn.Add(this.adxBackstageGroupDefaults);
            this.adxBackstageTab1.SecondColumn.Add(this.adxBackstageTaskGroup2);
            this.adxBackstageTab1.SecondColumn.Add(this.adxBackstageGroup3);
            // 
            // adxBackstageGroup1
            // 
            this.adxBackstageGroup1.Caption = "SMS Appointment Settings";
            this.adxBackstageGroup1.Id = "adxBackstageGroup_55dafcff628148c0b1eae41ea5a687c1";
            this.adxBackstageGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxBackstageGroup1.TopItems.Add(this.adxBackstageImageControl1);
            this.adxBackstageGroup1.TopItems.Add(this.adxBackstageLabelUsername);
            this.adxBackstageGroup1.TopItems.Add(this.adxBackstageLabelControl5);
            this.adxBackstageGroup1.TopItems.Add(this.adxBackstageLabelSubs);
            this.adxBackstageGroup1.TopItems.Add(this.adxBackstageLabelControl6);
            this.adxBackstageGroup1.TopItems.Add(this.adxBackstageLabelSMSUsed);
            this.adxBackstageGroup1.TopItems.Add(this.adxBackstageLabelControl7);
            this.adxBackstageGroup1.TopItems.Add(this.adxBackstageAccountLink);
            // 
            // adxBackstageImageControl1
            // 
            this.adxBackstageImageControl1.Id = "adxBackstageImageControl_c32de78a6f7445fb898b0bc1cdaf261a";
            this.adxBackstageImageControl1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxBackstageImageControl1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageLabelUsername
            // 
            this.adxBackstageLabelUsername.Caption = "Username: ";
            this.adxBackstageLabelUsername.Id = "adxBackstageLabelControl_21a3bb0349e4416190d339f6d26cd809";
            this.adxBackstageLabelUsername.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageLabelControl5
            // 
            this.adxBackstageLabelControl5.Id = "adxBackstageLabelControl_530ee7fd24b140e89752d16e606e2ca1";
            this.adxBackstageLabelControl5.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageLabelSubs
            // 
            this.adxBackstageLabelSubs.Caption = "Subs:";
            this.adxBackstageLabelSubs.Id = "adxBackstageLabelControl_297b19ae1f504736952b5b080782c12c";
            this.adxBackstageLabelSubs.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageLabelControl6
            // 
            this.adxBackstageLabelControl6.Id = "adxBackstageLabelControl_b02c49fdcd684ab780bb549cc4a83ccb";
            this.adxBackstageLabelControl6.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageLabelSMSUsed
            // 
            this.adxBackstageLabelSMSUsed.Caption = "SMS Used:";
            this.adxBackstageLabelSMSUsed.Id = "adxBackstageLabelControl_73efa6bdfef24e9682f1f328c3f4df07";
            this.adxBackstageLabelSMSUsed.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageLabelControl7
            // 
            this.adxBackstageLabelControl7.Id = "adxBackstageLabelControl_a3370ff85bc944acba598255a9bca8e6";
            this.adxBackstageLabelControl7.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageAccountLink
            // 
            this.adxBackstageAccountLink.Caption = "Account link";
            this.adxBackstageAccountLink.Id = "adxBackstageHyperlink_d8d2fbde224f49bc80ec1e3c050a08af";
            this.adxBackstageAccountLink.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxBackstageAccountLink.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageTaskGroup3
            // 
            this.adxBackstageTaskGroup3.Id = "adxBackstageTaskGroup_9f6493313fa24056ba23ecc13c424da1";
            this.adxBackstageTaskGroup3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageGroup4
            // 
            this.adxBackstageGroup4.BottomItems.Add(this.adxBackstageGroupButtonNewVersionAvailable);
            this.adxBackstageGroup4.BottomItems.Add(this.adxBackstageLabelVersion);
            this.adxBackstageGroup4.BottomItems.Add(this.adxBackstageWebsiteLink);
            this.adxBackstageGroup4.Id = "adxBackstageGroup_7cb8eed8b2f8463d80c8bead45fcd865";
            this.adxBackstageGroup4.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageGroupButtonNewVersionAvailable
            // 
            this.adxBackstageGroupButtonNewVersionAvailable.Caption = "New version available";
            this.adxBackstageGroupButtonNewVersionAvailable.Id = "adxBackstageGroupButton_baec8a25b76442a68821659671a347c9";
            this.adxBackstageGroupButtonNewVersionAvailable.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxBackstageGroupButtonNewVersionAvailable.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageLabelVersion
            // 
            this.adxBackstageLabelVersion.Caption = "Version";
            this.adxBackstageLabelVersion.Id = "adxBackstageLabelControl_4a9ed4a03a7442d7989c0d6a71eb5080";
            this.adxBackstageLabelVersion.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageWebsiteLink
            // 
            this.adxBackstageWebsiteLink.Caption = "Website link";
            this.adxBackstageWebsiteLink.Id = "adxBackstageHyperlink_bbc5c67029cc4e2180dca2b601ffee5e";
            this.adxBackstageWebsiteLink.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxBackstageWebsiteLink.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageGroupDefaults
            // 
            this.adxBackstageGroupDefaults.Id = "adxBackstageGroup_0e98cb52db4e4fa0b8959346976e3a17";
            this.adxBackstageGroupDefaults.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageDefaultMessage);
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageLabelControl4);
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageDefaultDelay2);
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageLabelControl9);
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageDateFormat);
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageLabelControl10);
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageTimeFormat);
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageLabelControl11);
            this.adxBackstageGroupDefaults.TopItems.Add(this.adxBackstageGroupButtonAccount);
            // 
            // adxBackstageDefaultMessage
            // 
            this.adxBackstageDefaultMessage.Caption = "Default msg:";
            this.adxBackstageDefaultMessage.Id = "adxBackstageEditBox_63fb2ae34dc94d1da8bdd5199ed8066b";
            this.adxBackstageDefaultMessage.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageLabelControl4
            // 
            this.adxBackstageLabelControl4.Id = "adxBackstageLabelControl_72af1dc129e74af2aae5b060ed24a01a";
            this.adxBackstageLabelControl4.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageDefaultDelay2
            // 
            this.adxBackstageDefaultDelay2.Caption = "default delay";
            this.adxBackstageDefaultDelay2.Id = "adxBackstageDropDown_b1fb99b1d1c14fdc8b3ecd942bfccf22";
            this.adxBackstageDefaultDelay2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxBackstageDefaultDelay2.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.adxBackstageDefaultDelay2_OnChange);
            // 
            // adxBackstageLabelControl9
            // 
            this.adxBackstageLabelControl9.Id = "adxBackstageLabelControl_5c94ed2a0a414a39b972a4bc5d3770d5";
            this.adxBackstageLabelControl9.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageDateFormat
            // 
            this.adxBackstageDateFormat.Caption = "date format";
            this.adxBackstageDateFormat.Id = "adxBackstageDropDown_9f2a5e034cd64776ac7be061b1f729d1";
            this.adxBackstageDateFormat.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxBackstageDateFormat.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.adxBackstageDateFormat_OnChange_1);
            // 
            // adxBackstageLabelControl10
            // 
            this.adxBackstageLabelControl10.Id = "adxBackstageLabelControl_439d515b8dcc45668a6aa39304f46584";
            this.adxBackstageLabelControl10.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageTimeFormat
            // 
            this.adxBackstageTimeFormat.Caption = "time format";
            this.adxBackstageTimeFormat.Id = "adxBackstageDropDown_da7768969e914e4592dea67158afc891";
            this.adxBackstageTimeFormat.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.adxBackstageTimeFormat.OnChange += new AddinExpress.MSO.ADXRibbonOnActionChange_EventHandler(this.adxBackstageTimeFormat_OnChange_1);
            // 
            // adxBackstageLabelControl11
            // 
            this.adxBackstageLabelControl11.Id = "adxBackstageLabelControl_b3b6d4adf4724dffa690cdee150c2788";
            this.adxBackstageLabelControl11.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageGroupButtonAccount
            // 
            this.adxBackstageGroupButtonAccount.Caption = "Account";
            this.adxBackstageGroupButtonAccount.Id = "adxBackstageGroupButton_4e3faecce0f340bdbb8ce539b476c86a";
            this.adxBackstageGroupButtonAccount.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxBackstageGroupButtonAccount.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageTaskGroup2
            // 
            this.adxBackstageTaskGroup2.Id = "adxBackstageTaskGroup_968ce04e13d34c64ae34e015d759fe50";
            this.adxBackstageTaskGroup2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageGroup3
            // 
            this.adxBackstageGroup3.BottomItems.Add(this.adxBackstageCheckBoxDebugLog);
            this.adxBackstageGroup3.Id = "adxBackstageGroup_6bf212f9813a4ea3bd3a27c1216a082f";
            this.adxBackstageGroup3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxBackstageCheckBoxDebugLog
            // 
            this.adxBackstageCheckBoxDebugLog.Caption = "debuglog";
            this.adxBackstageCheckBoxDebugLog.Id = "adxBackstageCheckBox_4382383117a643fca07f464253a5019d";
            this.adxBackstageCheckBoxDebugLog.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // AddinModule
            //
            this.AddinName = "SMS Appointment";
            this.Description = "SMS Appointment helps you to remind customers";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);

        }

		/// <summary>
		///  The method is required by the Add-in Express module designer support
		/// </summary>
		/// <returns>The actual components container</returns>
		public override System.ComponentModel.IContainer GetContainer() {
			// Creates the container on demand if designer initialisation has not already done so.
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

		/// <summary>
		///  This method is required by Add-in Express. Do not delete it.
		/// </summary>
		[ComRegisterFunction()]
		public static void AddinRegister(Type t) {
			// COM registration hook that delegates to the library's registration.
			ADXAddinModule.ADXRegister(t);
		}

		/// <summary>
		///  This method is required by Add-in Express. Do not delete it.
		/// </summary>
		[ComUnregisterFunction()]
		public static void AddinUnregister(Type t) {
			ADXAddinModule.ADXUnregister(t);
		}

		/// <summary>
		/// Only defers to the base implementation.
		/// </summary>
		public override void UninstallControls()
		{
          base.UninstallControls();
		}

		public static AddinModule CurrentInstance
		{
			// Yields null if the library's current instance is not an AddinModule.
			get { return ADXAddinModule.CurrentInstance as AddinModule; }
		}
		public Outlook._Application OutlookApp {
			// Yields null when the host is not an Outlook application.
			get { return this.HostApplication as Outlook._Application; }
		}
		#endregion

		private void adxOutlookEvents_Startup_1(object sender, EventArgs e) {
			try {
				Log.Write("================================================================================================");
				Log.Write(" S T A R T U P");
				Log.Write("================================================================================================");
				Log.Write("Plugin version: " + Resources.VersionNumber);

				Log.Write("adxOutlookEvents_Startup START");
				// The version string is reduced to its first two characters, e.g. "16.0.0.1234" →
				// "16" → 16, and 16 ≥ 14 hides the menu settings button. A string whose first two
				// characters are not both digits makes int.Parse throw, which lands in the catch
				// below.
				var v = OutlookApp.Version;
				v = v.Substring(0, 2);
				var intver = int.Parse(v);
				Log.Write("Version: " + v + " sub:" + intver.ToString());
				if (intver >= 14) {
					_settingsButton.Visible = false;
				}

				Log.Write("GetAllCalendars");
				_calendars = new SECalendar(this);

				Log.Write("Get contact folder");
				// Takes the default contacts folder of the active explorer's session and keeps its
				// Items in Tools.ContactItems for other code.
				var conts = OutlookApp.ActiveExplorer().Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts) as
					Outlook.MAPIFolder;
				Tools.ContactItems = conts.Items;
				Log.Write("contact items retrieved: " + Tools.ContactItems.Count);

				Log.Write("Attaching events");
				// Button clicks and the Reminder event are hooked only here, after the host
				// application is available.
				attachEvents();


				Log.Write("Start timer thread");
				// At 100 ms the tick arrives once the message loop is running again. t_Tick stops
				// the timer, so the dialogs are shown only once.
				_startTimer = new Timer();
				_startTimer.Interval = 100;
				_startTimer.Tick += t_Tick;
				_startTimer.Start();

				// SetSettingsText must run first because it adds the date/time format items.
				// SetSettingsValues then selects indices among them and starts the settings save
				// timer. The click and message change handlers are attached last.
				SetSettingsText();
				SetSettingsValues();
				SettingsRegisterEvents();
				Log.Write("adxOutlookEvents_Startup END");
			} catch (Exception ew) {
				Log.Write("EXCEPTION in adxOutlookEvents_Startup");
				Log.Write(ew);
				// Any startup failure is logged and shown to the user, and the rest of Startup is
				// skipped.
				MessageBox.Show(ew.Message);
			}
		}

		private void t_Tick(object sender, EventArgs e) {
			// The timer is stopped before the modal dialogs, because ShowDialog pumps messages and
			// a running timer would tick again during it.
			_startTimer.Stop();
			startupThread();
		}

		/// <summary>
		/// Runs on the UI thread from the timer tick. When the user is not connected, the welcome
		/// form is shown and the backstage values are reloaded afterwards. The trial-over form is
		/// considered only when a connection exists.
		/// </summary>
		private void startupThread() {
			try {
				Log.Write("startupThread");

				if (!Server.IsConnected()) {
					Log.Write("Not Connected, display welcome");
					WelcomeForm welc = new WelcomeForm();
					// _parent makes whatever window is in the foreground the owner of the dialog.
					welc.ShowDialog(_parent);
					SetSettingsValues();
					Log.Write("Welcome closed");
				} else if (Server.TrialOver) {
					//Display trial over 
					Log.Write("Show trial over");
					TrialOverForm trial = new TrialOverForm();
					trial.ShowDialog(_parent);
					Log.Write("Trial Over closed");
				}

				Log.Write("startupThread END");
			} catch (Exception ew) {
				Log.Write("EXCEPTION in startupThread");
				Log.Write(ew);
				MessageBox.Show(ew.Message);
			}
		}

		// ReSharper disable once UnusedParameter.Local
		// ReSharper disable once UnusedMember.Local
		private void calendarsTimer(object sender, EventArgs a) {
			// Depends on Startup having created _calendars.
			_calendars.Update();
		}

		private void attachEvents() {
			_adxCommandBarButton1.Click += _adxCommandBarButton1_Click;
			_adxRibbonButton.OnClick += _adxRibbonButton_OnClick;
			((Outlook.ApplicationEvents_11_Event)OutlookApp).Reminder += Application_Reminder;
		}

        /// <summary>
        /// Snapshots of fired reminders, appended by Application_Reminder and consumed by
        /// IsReminder. The same EntryID can appear more than once.
        /// </summary>
        private static List<ReminderKey> _reminderKeys = new List<ReminderKey>();

        private static bool _onItemAdd = false;

		// ReSharper disable once UnusedParameter.Local
		private void Application_Reminder(object Item) {
			try {
				Log.Write("Application_Reminder() start");
				if (Item is Outlook.AppointmentItem) {
					Log.Write("Add a reminder key");
					var r = new ReminderKey();
					var appi = (Outlook.AppointmentItem)Item;
					r.EntryID = appi.EntryID;
					r.OriginalReminderMinutes = appi.ReminderMinutesBeforeStart;
					r.ReminderSet = appi.ReminderSet;
					_reminderKeys.Add(r);
				}
				Log.Write("Application_Reminder() end");
			} catch (Exception ew) {
				Log.Write("EXCEPTION in Application_Reminder()");
				Log.Write(ew);
				MessageBox.Show(ew.Message);
			}
		}

		/// <summary>
		/// Returns true if any stored key has the same EntryID as appi, and removes every such key.
		/// A second call for the same item therefore returns false unless another reminder fired in
		/// between. Walking backwards keeps the indices valid while removing. For keys [A, B, A]
		/// and appi A, index 2 and then index 0 are removed, leaving [B], and the result is true.
		/// On an exception, the result found so far is returned.
		/// </summary>
		public static bool IsReminder(ref Outlook.AppointmentItem appi) {
			Log.Write("IsReminder() start");
			var res = false;
			try {
				//none -> it is not a reminder
				if (_reminderKeys.Count == 0) {
					Log.Write("no reminder in list");
					Log.Write("IsReminder() end");
					return false;
				}

				//Find key and remove it
				for (var i = _reminderKeys.Count - 1; i >= 0; i--) {
					var r = _reminderKeys[i];
					if (!r.EntryID.Equals(appi.EntryID)) continue;
					Log.Write("Remove reminder key");
					res = true;
					// Remove(r) drops this exact object: ReminderKey does not override Equals, so
					// the match is by reference.
					_reminderKeys.Remove(r);
				}
			} catch (Exception ew) {
				Log.Write("EXCEPTION in IsReminder()");
				Log.Write(ew);
			}
			Log.Write("IsReminder() end");
			return res;
		}

		private class ParentWindow : IWin32Window {
			/// <summary>
			/// The handle is read fresh each time, so it names whichever window is in the
			/// foreground when the dialog asks for its owner.
			/// </summary>
			public IntPtr Handle => new IntPtr(GetForegroundWindow());
		}

		// ReSharper disable once InconsistentNaming
		private ParentWindow _parent = new ParentWindow();

		/// <summary>
		/// Snapshot of an appointment's reminder state when its reminder fired; only EntryID is
		/// read in this file.
		/// </summary>
		public class ReminderKey {
			private string _EntryID = string.Empty;
            private int _OrigReminderMinutes = 0;
            private bool _ReminderSet = false;


            public string EntryID {
				get => _EntryID;
				set => _EntryID = value;
			}

			public int OriginalReminderMinutes {
				get => _OrigReminderMinutes;
				set => _OrigReminderMinutes = value;
			}

			public bool ReminderSet {
				get => _ReminderSet;
				set => _ReminderSet = value;
			}
		}
		/// <summary>
		/// The connection is checked again after the welcome form, so the settings form opens only
		/// if the user is connected by then.
		/// </summary>
		private void _settingsButton_Click(object sender) {
			Log.Write("_settingsButton_Click() start");
			//Check if it connected
			//If so open a dialog to show settings stuff
			if (!Server.IsConnected()) {
				Log.Write("display welcome");
				var welc = new WelcomeForm();
				welc.ShowDialog(_parent);
			}
			if (Server.IsConnected()) {
				Log.Write("_display settings");
				SettingsForm sett = new SettingsForm();
				sett.ShowDialog(_parent);
			}
			Log.Write("_settingsButton_Click() end");
		}

		private void adxBackstageFastCommandButton1_OnClick(object sender, IRibbonControl control) {
			Log.Write("adxBackstageFastCommandButton1_OnClick() start");
			// Forwards to the menu settings handler.
			_settingsButton_Click(sender);
			Log.Write("adxBackstageFastCommandButton1_OnClick() end");

		}

		/// <summary>
		/// Ignores non-appointment inspectors and does nothing while not connected. CleanList runs
		/// before AddToList, and the caption reflects the entry just registered for this inspector.
		/// </summary>
		private void adxOutlookEvents_NewInspector(object sender, object inspector, string folderName) {
			if (!IsAppointmentInspector(inspector))
				return;
			Log.Write("adxOutlookEvents_NewInspector() start");
			if (!Server.IsConnected())
				return;
			Log.Write("clean list");
			SECurrentAppointments.CleanList();
			Log.Write("addToList");

			SECurrentAppointments.AddToList(inspector as Outlook.Inspector);
			Log.Write("update caption");
			UpdateButtonCaption(SECurrentAppointments.Get(inspector as Outlook.Inspector));
			Log.Write("adxOutlookEvents_NewInspector() end");


		}

		/// <summary>
		/// CurrentItem is released right after the type check, so no COM reference to the item is
		/// kept by this check.
		/// </summary>
		private bool IsAppointmentInspector(object inspector) {
			var res = false;
			object curItem=(inspector as Outlook.Inspector).CurrentItem;
            if (curItem is Outlook.AppointmentItem) {
				res = true;
			}
			Marshal.ReleaseComObject(curItem);
			curItem = null;
			return res;
		}

		/// <summary>
		/// A null item leaves the captions unchanged. The command bar button shows the state in
		/// parentheses, while the ribbon button shows the bare state text.
		/// </summary>
		private void UpdateButtonCaption(SECurrentAppointments.Item item) {
			try {
				Log.Write("UpdateButtonCaption() start");
				if (item == null) {
					return;
				}
				var res = item._toSend;

				string caption;
				if (res) {
					caption = "SMS Scheduled";
				} else {
					caption = "No SMS Scheduled";
				}
				if (_adxCommandBarButton1 != null) {
					_adxCommandBarButton1.Caption = "SMS Appointment (" + caption + ")";
				}
				Log.Write("Caption: " + caption);
				if (_adxRibbonButton != null) {
					_adxRibbonButton.Caption = caption;
				}
				Log.Write("UpdateButtonCaption() end");

			} catch (Exception e) {
				Log.Write("UpdateButtonCaption error");
				Log.Write(e);
			}

		}

		/// <summary>
		/// Marks the inspector as closed before refreshing its EntryID in SECurrentAppointments;
		/// non-appointment inspectors are skipped.
		/// </summary>
		private void adxOutlookEvents_InspectorClose(object sender, object inspector, string folderName) {
			if (!IsAppointmentInspector(inspector))
				return;
			Log.Write("adxOutlookEvents_InspectorClose() start");
			SECurrentAppointments.SetInspectorClosed(inspector as Outlook.Inspector);

			Log.Write("update entry id");
			SECurrentAppointments.UpdateEntryID(inspector as Outlook.Inspector);
			Log.Write("adxOutlookEvents_InspectorClose() end");
		}

		private void _adxRibbonButton_OnClick(object sender, IRibbonControl control, bool pressed) {
			Log.Write("_adxRibbonButton_OnClick() start");
			// The ribbon click reuses the command bar handler.
			_adxCommandBarButton1_Click(sender);
			Log.Write("_adxRibbonButton_OnClick() end");
		}

		private void _adxCommandBarButton1_Click(object sender) {
			Log.Write("_adxCommandBarButton1_Click() start");

			//Get the active inspector (Window to edit meeting)
			var inspector = OutlookApp.ActiveInspector();
			// No inspector or no item means nothing to edit. A non-appointment item is released
			// before returning.
			if (inspector == null)
				return;

			//Get appointment item (non-recurrent event)
			var cio = inspector.CurrentItem;
			if (cio == null)
				return;
			if (!(cio is Outlook.AppointmentItem)) {
				Marshal.ReleaseComObject(cio);
				return;
			}
			Log.Write("it is an appointment item");
			try {
				SECurrentAppointments.Item item = SECurrentAppointments.Get(inspector);
				if (item != null) {
					Log.Write("appointment found");
					// Raised for the duration of the modal dialog so that InEditSMSDialog reports
					// true.
					_onItemAdd = true;
					Outlook.AppointmentItem ap = cio as Outlook.AppointmentItem;
					var se = new AddEditAppointmentForm(item._data, item._toSend, ref ap);
					Log.Write("display dialog");
					se.ShowDialog();
					Log.Write("dialog closed");
					// Results are copied back only when the form was closed with its buttons. With
					// no phone numbers, _toSend is forced to false whatever the form returned.
					if (se.ClosedWithButtons) {
						Log.Write("update internal list");
						item._data = se.Data;
						item._toSend = se.ToSend;
						if (item._data._numbers.Count == 0) {
							Log.Write("no number, no send");
							item._toSend = false;
						}
						Log.Write("update caption");
						UpdateButtonCaption(item);
					}

					_onItemAdd = false;
				}

			} catch (Exception ew) {
				// Cleared here as well, so an exception from the form cannot leave the flag
				// raised.
				_onItemAdd = false;
				Log.Write("EXCEPTION in _adxCommandBarButton1_Click");
				Log.Write(ew);
				MessageBox.Show(Resources.ErrorWhenCreatingUpdatingAppointments + ew.Message, Resources.Error);
			}
			//Release appointment item
			Log.Write("releasing cio");
			// ap refers to the same object as cio, so this single release covers both.
			Marshal.ReleaseComObject(cio);
			cio = null;
			Log.Write("_adxCommandBarButton1_Click() end");


		}

        /// <summary>
        /// Empty handlers wired in InitializeComponent.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e) {

        }

        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e) {

        }

		#region Settings Tab

		/// <summary>
		/// Called once from Startup. It sets captions and appends two date-format and two
		/// time-format items without clearing the lists, so SelectedItemIndex 0 or 1 refers to
		/// them.
		/// </summary>
		private void SetSettingsText() {
			//Account
			adxBackstageLabelUsername.Caption = Resources.Username;
			adxBackstageLabelSubs.Caption = Resources.SubscriptionType;
			adxBackstageLabelSMSUsed.Caption = Resources.SMSUsedThisMonth;
			
			//Defaults
			adxBackstageDefaultMessage.Caption = Resources.DefaultSMSMessage;
			adxBackstageDefaultDelay2.Caption = Resources.DefaultDelay;

			//Account link
            if (Server.SubscriptionType<2)
				adxBackstageGroupButtonAccount.Caption = Resources.AccountSettingsTrial;
			else
				adxBackstageGroupButtonAccount.Caption = Resources.AccountSettings;
			

			//Website
			adxBackstageWebsiteLink.Caption= Resources.VisitWebsite;
			adxBackstageWebsiteLink.Target = "https://www.vendor.example?utm_source=application_sms&utm_medium=link&utm_campaign=settings";

			//Format
			adxBackstageDateFormat.Caption = Resources.DateFormat;
			adxBackstageTimeFormat.Caption = Resources.TimeFormat;
			ADXBackstageItem item = new ADXBackstageItem();
			item.Caption = Resources.DateFormat0;
            item.Id = "DateFormat0";
			adxBackstageDateFormat.Items.Add(item);
			item = new ADXBackstageItem();
			item.Caption = Resources.DateFormat1;
			item.Id = "DateFormat1";
			adxBackstageDateFormat.Items.Add(item);
			item = new ADXBackstageItem();
			item.Caption = Resources.TimeFormat0;
			item.Id = "TimeFormat0";
			adxBackstageTimeFormat.Items.Add(item);
			item = new ADXBackstageItem();
			item.Caption = Resources.TimeFormat1;
			item.Id = "TimeFormat1";
			adxBackstageTimeFormat.Items.Add(item);

			//Bottom
			adxBackstageLabelVersion.Caption= Resources.Version ;
			adxBackstageAccountLink.Caption = Resources.AppointmentScheduledLink;
            string username = Registry.GetString("Username", "");
            // The username is URL-encoded so it stays a single query value, e.g. "a b&c" becomes
            // "a+b%26c".
            string urlSuffix = "?u=" + HttpUtility.UrlEncode(username);
			adxBackstageAccountLink.Target="https://www.vendor.example/SMS/currentappointments.php"+ urlSuffix;

			//Other
			adxBackstageCheckBoxDebugLog.Caption = Resources.DebugLog;
			// One logo image, sized 255×80 and shown by index 0.
			ImageList lst = new ImageList();
			lst.Images.Add(Resources.logo_settings);
			lst.ImageSize=new Size(255,80);

			adxBackstageImageControl1.ImageList = lst;
			adxBackstageImageControl1.Image =0;
			adxBackstageImageControl1.ImageTransparentColor = Color.White;

			adxBackstageGroup1.Caption = "";
			adxBackstageGroupDefaults.Caption = "SMS Appointment Settings";


			adxBackstageGroupButtonNewVersionAvailable.Caption = "New version available! Press here to download";
			// SizeString sets the edit box width from the length of this sample text.
			adxBackstageDefaultMessage.SizeString = "wwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwww";

		}

		/// <summary>
		/// Server.GetData refreshes the server values first, then labels and fields are filled. The
		/// delay list is cleared and rebuilt on each call, so repeated calls do not duplicate
		/// items.
		/// </summary>
		private void SetSettingsValues() {
			Server.GetData();

			adxBackstageLabelUsername.Caption = Resources.Username + " " + Registry.GetString("Username", "-unknown-");
			adxBackstageLabelSubs.Caption= Resources.SubscriptionType + " " + Server.SubscriptionTypeAsText;
			adxBackstageLabelSMSUsed.Caption = Resources.SMSUsedThisMonth + " " + Server.UsedSMS + " / " + Server.TotalSMS;
			adxBackstageDefaultMessage.Text = Server.DefaultMessage;

			adxBackstageDefaultDelay2.Items.Clear();

			var item = new ADXBackstageItem();
			item.Caption = Resources.Delay1;
			item.Id = "1";
			adxBackstageDefaultDelay2.Items.Add(item);

			item = new ADXBackstageItem();
			item.Caption = Resources.Delay2;
			item.Id = "2";
			adxBackstageDefaultDelay2.Items.Add(item);

			item = new ADXBackstageItem();
			item.Caption = Resources.Delay8;
			item.Id = "8";
			adxBackstageDefaultDelay2.Items.Add(item);

			item = new ADXBackstageItem();
			item.Caption = Resources.Delay24;
			item.Id = "24";
			adxBackstageDefaultDelay2.Items.Add(item);

			item = new ADXBackstageItem();
			item.Caption = Resources.Delay48;
			item.Id = "48";
			adxBackstageDefaultDelay2.Items.Add(item);

			item = new ADXBackstageItem();
			item.Caption = Resources.Delay72;
			item.Id = "72";
			adxBackstageDefaultDelay2.Items.Add(item);

			item = new ADXBackstageItem();
			item.Caption = Resources.Delay168;
			item.Id = "168";
			adxBackstageDefaultDelay2.Items.Add(item);

			item = new ADXBackstageItem();
			item.Caption = Resources.Delay336;
			item.Id = "336";
			adxBackstageDefaultDelay2.Items.Add(item);

			// Hours map to an index, e.g. a DefaultDelay of 24 selects index 3. A value not in the
			// list leaves the selection unchanged.
			var delay = Server.DefaultDelay;
			if (delay == 1)
				adxBackstageDefaultDelay2.SelectedItemIndex = 0;
			if (delay == 2)
				adxBackstageDefaultDelay2.SelectedItemIndex = 1;
			if (delay == 8)
				adxBackstageDefaultDelay2.SelectedItemIndex = 2;
			if (delay == 24)
				adxBackstageDefaultDelay2.SelectedItemIndex = 3;
			if (delay == 48)
				adxBackstageDefaultDelay2.SelectedItemIndex = 4;
			if (delay == 72)
				adxBackstageDefaultDelay2.SelectedItemIndex = 5;
			if (delay == 168)
				adxBackstageDefaultDelay2.SelectedItemIndex = 6;
			if (delay == 336)
				adxBackstageDefaultDelay2.SelectedItemIndex = 7;

			// The server's date and time format numbers are used directly as item indices,
			// matching the two items added in SetSettingsText.
			adxBackstageDateFormat.SelectedItemIndex = Server.DateFormat;
			adxBackstageTimeFormat.SelectedItemIndex = Server.TimeFormat;

			adxBackstageCheckBoxDebugLog.Pressed = Registry.GetBool("EnableDebug", false);

			// The update button shows only when the installed version is not the latest and the
			// server allows the notice.
			if (!Server.UsingLastVersion && Server.ShowLastVersion) {
				adxBackstageGroupButtonNewVersionAvailable.Visible = true;
			} else
				adxBackstageGroupButtonNewVersionAvailable.Visible = false;

			adxBackstageAccountLink.Visible = Server.ShowLastSMSLink;
			adxBackstageGroupButtonAccount.Visible = Server.ShowAccountButton;
			// One ShowSettings flag shows or hides the account labels and all default fields
			// together.
			adxBackstageLabelSMSUsed.Visible = Server.ShowSettings;
			adxBackstageLabelSubs.Visible = Server.ShowSettings;
			adxBackstageLabelUsername.Visible = Server.ShowSettings;
			adxBackstageDefaultMessage.Visible = Server.ShowSettings;
			adxBackstageDefaultDelay2.Visible = Server.ShowSettings;
			adxBackstageDateFormat.Visible = Server.ShowSettings;
			adxBackstageTimeFormat.Visible = Server.ShowSettings;

			//Start timer, once: a later call keeps the running one
			if (_settingsTimer != null)
				return;
			// Polls _saveSettings every 5 s; the null check above makes sure only one such timer
			// exists.
			var t = new Timer();
			t.Interval = 5000;
			t.Tick += t_settingsTick;
			t.Enabled = true;
			_settingsTimer = t;

		}

		/// <summary>
		/// The delay, date and time drop-downs get their change handlers in InitializeComponent;
		/// these four are attached here instead.
		/// </summary>
		private void SettingsRegisterEvents() {
			adxBackstageGroupButtonAccount.OnClick += adxBackstageGroupButtonAccount_OnClick;
			adxBackstageCheckBoxDebugLog.OnClick += adxBackstageCheckBoxDebugLog_OnClick;
			adxBackstageDefaultMessage.OnChange += adxBackstageDefaultMessage_OnChange;
			adxBackstageGroupButtonNewVersionAvailable.OnClick += adxBackstageGroupButtonNewVersionAvailable_OnClick;
		}

		private void adxBackstageGroupButtonNewVersionAvailable_OnClick(object sender, IRibbonControl control) {
			Server.OpenURL("http://vendor.example/how-to-upgrade-to-new-version/");
		}


		private void adxBackstageDefaultMessage_OnChange(object sender, IRibbonControl Control, string text) {
			// Only flags a save; the settings timer sends it.
			Settings_SaveSettings();
		}

		private void adxBackstageCheckBoxDebugLog_OnClick(object sender, IRibbonControl control, bool pressed) {
			// Persists the checkbox state under "EnableDebug", which SetSettingsValues reads back.
			Registry.SetBool("EnableDebug", adxBackstageCheckBoxDebugLog.Pressed);
		}
		private void adxBackstageGroupButtonAccount_OnClick(object sender, IRibbonControl control) {
			// Subscription type 1 opens a fixed store page; any other type opens the
			// server-supplied account URL with a source parameter.
			if (Server.SubscriptionType == 1) {
				Server.OpenURL("http://sites.fastspring.com/examplevendor/product/examplesms?source=sms");
				return;
			}
			Server.OpenURL(Server.AccountUrl+"?source=sms");
		}

		/// <summary>
		/// Set by the change handlers and cleared by t_settingsTick. Several edits within one 5 s
		/// window cause a single SetData call; for example, changing the message and then the delay
		/// 3 s later leads to one save at the next tick.
		/// </summary>
		private bool _saveSettings = false;
		private Timer _settingsTimer;
		//Timer intervals, so we don't send too many requests to the server
		private void Settings_SaveSettings() {

			//Set save flag (will be picked up by timer
			_saveSettings = true;
		}

		private void t_settingsTick(object sender, EventArgs e) {
			//if save flag, check...
			if (_saveSettings) {
				//Set flag as handled
				_saveSettings = false;
				Settings_SaveSettingsReal();
			}
		}

		/// <summary>
		/// Turns the drop-down index back into hours, the reverse of SetSettingsValues; index 4
		/// gives 48, and an index outside 0 to 7 keeps 1. Phone, email and country are passed
		/// through unchanged from the cached server values.
		/// </summary>
		private void Settings_SaveSettingsReal() {
			var delay = 1;
			if (adxBackstageDefaultDelay2.SelectedItemIndex == 0)
				delay = 1;
			if (adxBackstageDefaultDelay2.SelectedItemIndex == 1)
				delay = 2;
			if (adxBackstageDefaultDelay2.SelectedItemIndex == 2)
				delay = 8;
			if (adxBackstageDefaultDelay2.SelectedItemIndex == 3)
				delay = 24;
			if (adxBackstageDefaultDelay2.SelectedItemIndex == 4)
				delay = 48;
			if (adxBackstageDefaultDelay2.SelectedItemIndex == 5)
				delay = 72;
			if (adxBackstageDefaultDelay2.SelectedItemIndex == 6)
				delay = 168;
			if (adxBackstageDefaultDelay2.SelectedItemIndex == 7)
				delay = 336;

			var df = adxBackstageDateFormat.SelectedItemIndex;
			var tf = adxBackstageTimeFormat.SelectedItemIndex;

			//Save to server
			var res = Server.SetData(Server.PhoneNumber, Server.Email, adxBackstageDefaultMessage.Text, delay, Server.DefaultCountry._id, df, tf);
			// An empty reply means success. Otherwise the first two characters are dropped and the
			// rest is shown after the error label.
			if (res != "") {
				res = Resources.Error + ": " + res.Substring(2);
				MessageBox.Show(res, Resources.Error);
			}

		}

		/// <summary>
		/// Like the other change handlers, it only flags a save.
		/// </summary>
		private void adxBackstageDefaultDelay_OnChange_1(object sender, IRibbonControl Control, string text) {
			Settings_SaveSettings();
		}

		private void adxBackstageDateFormat_OnChange_1(object sender, IRibbonControl Control, string text) {
			Settings_SaveSettings();
		}


		private void adxBackstageTimeFormat_OnChange_1(object sender, IRibbonControl Control, string text) {
			Settings_SaveSettings();
		}

		private void adxBackstageDefaultDelay2_OnChange(object sender, IRibbonControl Control, string text) {
			Settings_SaveSettings();
		}
		private void adxBackstageDropDown1_OnChange(object sender, IRibbonControl Control, string text) {
			Settings_SaveSettings();
		}

		#endregion

	}
}
