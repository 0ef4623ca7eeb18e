/*
 * Holds the app's shared constants: preference and bundle keys, request and status codes, timing
 * and battery limits, the Bluetooth service and characteristic UUIDs, and the device command and
 * response codes. Command and response codes are two-character hexadecimal byte strings that
 * callers such as DeviceGattCallback parse with Convert.ToByte(value, 16) and compare against the
 * first bytes of characteristic values.
 */
namespace CyviRo.Android
{
	public static class Constants
	{
		// Application Wide Constants
		public const string InstallationUuidKey = "uuid_key";

		/// <summary>
		/// Device limits are chosen by platform level, so the two values must be kept in step with
		/// whichever check selects between them.
		/// </summary>
		public const int MAX_DEVICES_JELLYBEAN = 4;
		public const int MAX_DEVICES_ABOVE_JELLYBEAN = 6;

		/// <summary>
		/// Keys for values passed in Android bundles and intents; renaming one breaks any sender
		/// and receiver that disagree on it.
		/// </summary>
		public const string KeyBundleTriggerSettings = "trigger_settings_bundle";
		public const string DatabaseName = "RiseDB.db";
		public const string TriggerLocalIdKey = "trigger_local_id";

		public const string GroupNameKey = "group_name";
		public const string LastSelectedGroupNameKey = "last_selected_group_name";
		public const string KeyBundleWizard = "wizard_bundle";
		public const string UserLocationKey = "user_location";

		public const string NoGroupsAdded = "No Groups Added";
		public const string WasGroupChangedKey = "group_changed";

		/// <summary>
		/// Shared preference file name and keys; changing them makes values saved under the old key
		/// unreadable.
		/// </summary>
		public const string Preference = "preference";
		public const string IsFirstRun = "isfirstrun";

		public const string UserLocationSettingNever = "user_clicked_never";

		public const string SunriseKey = "sunrise_key";
		public const string SunsetKey = "sundown_key";

		public const string FirmwareRevisionValueKey = "firmware_revision_value_key";
		public const string FirmwareRevisionLocationKey = "firmware_revision_location_key";
		public const string CountAtDFUStartKey = "count_at_dfu_start_key";
		public const string TriggerStringsArrayKey = "trigger_strings_array_key";

		public const string NegativeLocation = "negative_location";
		public const string NegativeLocationKey = "negative_location_key";

		/// <summary>
		/// Separates entries when trigger strings are joined into one stored string, so no trigger
		/// string may contain this character.
		/// </summary>
		public const char TRIGGER_STRING_SEPARATOR = ';';

		// Dialog status
		public const int WizDetectionPreconfRise = 2002;

		// Wizard constants
		public const int WizNavNoItems = 1001;
		/// <summary>
		/// Wizard navigation codes sit in the 1001–1007 range, with 1003 unused here; they must
		/// stay distinct from each other and from the request codes below.
		/// </summary>
		public const int WizNavPrevNext = 1002;
		public const int WizNavDone = 1004;
		public const int WizNavConfig = 1005;

		public const int WizNavBack = 1006;
		public const int WizNavNext = 1007;

		/// <summary>
		/// Result and request codes compared by value, so each must stay unique within the places
		/// that compare them.
		/// </summary>
		public const int PossibleGroupChange = 1337;

		// Request codes
		public const int UserLocationRequest = 7331;

		public const int RequestCheckSettings = 9001;

		public const int ResolveGoogleServices = 1009;
		/// <summary>
		/// Timing values used by the UI; the animation frame value is smaller than the fade so
		/// several frames fit within one fade.
		/// </summary>
		public const int FadeDuration = 250;
		public const int WizardAnimationFrameDuration = 50;

		// External Storage Permission Request Code
		public const int ExternalStoragePermRequest = 834;
		/// <summary>
		/// Permission request codes follow the storage code, so their results can be told apart in
		/// one permission-result handler.
		/// </summary>
		public const int LocationPermRequest = 835;
		public const int LocationPermScanRequest = 836;

		/// <summary>
		/// Battery and signal thresholds; MinRSSI is negative because RSSI readings are negative
		/// and a larger value means a stronger signal.
		/// </summary>
		public const int MinBattery = 5;
		public const int MaxBatteryDrop = 5;
		public const int EnableBT = 58008;
		public const int MinRSSI = -50;

		/// <summary>
		/// Compared against the lowercase hex rendering of the whole parent group characteristic; a
		/// match means the device has no group. The string holds digits only, so lowercase hex
		/// output can match it exactly.
		/// </summary>
		public const string DefaultGroupName = "20202020202020202020202020202000";
		/// <summary>
		/// Declared static readonly rather than const, so other assemblies read it at run time
		/// instead of copying the value in when they compile.
		/// </summary>
		public static readonly string FirmwarePeripheralName = "DfuTarg";

		//Max Activity Transition Time
		public const long MaxActivityTransitionTimeMS = 2000L;
		/// <summary>
		/// Time limits in milliseconds, as the MS suffix and long type suggest.
		/// </summary>
		public const long MaxConnectingTimeMS = 12000L;

		// Peripheral service and characteristics UUIDs
		public const string BatteryServiceUUID = "0000180f-0000-1000-8000-00805f9b34fb";
		/// <summary>
		/// Service and characteristic UUIDs. The ones ending in the standard Bluetooth base UUID
		/// are standard GATT services; the rest share a custom base and differ only in the leading
		/// part.
		/// </summary>
		public const string BatteryCharacteristicUUID = "00002A19-0000-1000-8000-00805f9b34fb";
		public const string DeviceInformationServiceUUID = "0000180A-0000-1000-8000-00805f9b34fb";
		public const string HardwareRevisionCharacteristicUUID = "00002A27-0000-1000-8000-00805f9b34fb";
		public const string SoftwareRevisionCharacteristicUUID = "00002A28-0000-1000-8000-00805f9b34fb";
		public const string TimeServiceUUID = "00001554-B87F-490C-92CB-11BA5EA5167C";
		public const string TimeCharacteristicUUID = "00001555-B87F-490C-92CB-11BA5EA5167C";
		public const string MotorServiceUUID = "00001861-B87F-490C-92CB-11BA5EA5167C";
		public const string ReadStateCharacteristicUUID = "00001525-B87F-490C-92CB-11BA5EA5167C";
		public const string MotorTargetCharacteristicUUID = "00001526-B87F-490C-92CB-11BA5EA5167C";
		public const string MotorControlCharacteristicUUID = "00001530-B87F-490C-92CB-11BA5EA5167C";
		public const string NotifyCharacteristicUUID = "00001531-B87F-490C-92CB-11BA5EA5167C";
		public const string TriggerRequestCharacteristicUUID = "00001527-B87F-490C-92CB-11BA5EA5167C";
		public const string TriggerResponseCharacteristicUUID = "00001528-B87F-490C-92CB-11BA5EA5167C";
		public const string CalibrateCharacteristicUUID = "00001529-B87F-490C-92CB-11BA5EA5167C";
		public const string BatteryVoltageCharacteristicUUID = "0000BA71-B87F-490C-92CB-11BA5EA5167C";
		public const string InsufficientVoltageCharacteristicUUID = "0000BA72-B87F-490C-92CB-11BA5EA5167C";
		public const string DeviceServiceUUID = "00001890-B87F-490C-92CB-11BA5EA5167C";
		public const string FirmwareControlCharacteristicUUID = "00001891-B87F-490C-92CB-11BA5EA5167C";
		public const string DeviceNameCharacteristicUUID = "00001892-B87F-490C-92CB-11BA5EA5167C";
		public const string ParentGroupCharacteristicUUID = "00001893-B87F-490C-92CB-11BA5EA5167C";

		// Bluetooth Commands
		public const string CommandFactoryReset = "51";
		/// <summary>
		/// Firmware control commands; DeviceGattCallback checks the first written byte against
		/// these to close the connection after a disconnect or wait after a factory reset.
		/// </summary>
		public const string CommandReset = "71";
		public const string CommandDisconnect = "B1";
		public const string CommandFirmwareUpdate = "C1";

		/// <summary>
		/// "0" parses to byte 0x00, so the stop command is a zero byte.
		/// </summary>
		public const string CommandMotorStop = "0";
		/// <summary>
		/// The motor up and down codes are the same bytes as the calibrate upper-most and lowest
		/// position codes further down.
		/// </summary>
		public const string CommandMotorUp = "69"; //UPPERMOST_POSITION
		public const string CommandMotorDown = "96"; //LOWEST_POSITION

		public const string CommandCalibrateModeOff = "36";
		public const string CommandCalibrateUpperMostPos = "69";
		public const string CommandCalibrateModeOn = "76";
		public const string CommandCalibrateAuto = "86";
		public const string CommandCalibrateLowestPos = "96";

		/// <summary>
		/// Trigger commands; the trigger response notification echoes one of these in its second
		/// byte so the response can be matched to its request.
		/// </summary>
		public const string CommandAddTrigger = "13";
		public const string CommandRemoveTrigger = "23";
		public const string CommandReadTrigger = "33";
		public const string CommandEditTrigger = "43";
		public const string CommandRemoveAllTriggers = "63";

		public const string CommandEnableTouch = "01";
		public const string CommandDisableTouch = "00";

		// Bluetooth Command Response Codes
		public const string ResponseSuccess = "30";
		public const string ResponseAutoCalibrateSuccess = "31";
		public const string ResponseFail = "F0";

		public const string PlaceholderByte = "55";

		/// <summary>
		/// Sentinel stored in place of a preference value to mark that it was never set.
		/// </summary>
		public const string PreferenceNotSet = "not set";

		// Google Analytics screen names
		public const string MainScreen = "Main";
		public const string TriggersScreen = "Triggers";
		public const string TriggerSettingScreen = "TriggerSetting";
		public const string DevicesScreen = "Devices";
		public const string SplashScreen = "Splash";

		// Wizard screen names
		public const string LocationScreen = "Location";
		public const string AttachChainScreen = "AttachChain";
		public const string CenterShadeScreen = "CenterShade";
		public const string CloseShadeScreen = "CloseShade";
		public const string ConfiguringScreen = "Configuring";
		public const string CongratsScreen = "Congratulation";
		public const string DetectionScreen = "Detection";
		public const string MountToWallScreen = "MountToWall";
		public const string OpenShadeScreen = "OpenShade";
		public const string SelectGroupScreen = "SelectGroup";
	}
}
