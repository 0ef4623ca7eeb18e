#pragma warning disable 1591

namespace CyviRo.Android {
	
	
	public partial class Resource {
		
		public class Id {
			
			public const int ALT = 2131427388;
			
			public const int CTRL = 2131427389;
			
			public const int FUNCTION = 2131427390;
			
			public const int META = 2131427391;
			
			public const int SHIFT = 2131427392;
			
			public const int SYM = 2131427393;
			
			public const int action0 = 2131427580;
			
			public const int action_bar = 2131427461;
			
			public const int action_bar_activity_content = 2131427329;
			
			public const int action_bar_container = 2131427460;
			
			public const int action_bar_root = 2131427456;
			
			public const int action_bar_spinner = 2131427330;
			
			public const int action_bar_subtitle = 2131427428;
			
			public const int action_bar_title = 2131427427;
			
			public const int action_container = 2131427577;
			
			public const int action_context_bar = 2131427462;
			
			public const int action_divider = 2131427584;
			
			public const int action_image = 2131427578;
			
			public const int action_menu_divider = 2131427331;
			
			public const int action_menu_presenter = 2131427332;
			
			public const int action_mode_bar = 2131427458;
			
			public const int action_mode_bar_stub = 2131427457;
			
			public const int action_mode_close_button = 2131427429;
			
			public const int action_text = 2131427579;
			
			public const int actions = 2131427593;
			
			public const int activity_chooser_view_content = 2131427430;
			
			public const int @add = 2131427382;
			
			public const int adjust_height = 2131427361;
			
			public const int adjust_width = 2131427362;
			
			public const int alertTitle = 2131427449;
			
			public const int all = 2131427419;
			
			public const int always = 2131427394;
			
			public const int @async = 2131427423;
			
			public const int auto = 2131427366;
			
			public const int beginning = 2131427385;
			
			public const int blocking = 2131427424;
			
			public const int bottom = 2131427399;
			
			public const int buttonPanel = 2131427436;
			
			public const int button_add_response = 2131427553;
			
			public const int button_attachment = 2131427548;
			
			public const int button_current_settings = 2131427495;
			
			public const int button_delete_group = 2131427533;
			
			public const int button_login = 2131427558;
			
			public const int button_reconfigure_settings = 2131427496;
			
			public const int button_refresh = 2131427554;
			
			public const int button_send = 2131427549;
			
			public const int button_update = 2131427562;
			
			public const int button_wiz_done_prev = 2131427501;
			
			public const int button_wiz_nav_done = 2131427502;
			
			public const int button_wiz_nav_next = 2131427499;
			
			public const int button_wiz_nav_prev = 2131427498;
			
			public const int cancel_action = 2131427581;
			
			public const int center = 2131427406;
			
			public const int center_horizontal = 2131427407;
			
			public const int center_vertical = 2131427408;
			
			public const int checkbox = 2131427452;
			
			public const int chronometer = 2131427589;
			
			public const int clip_horizontal = 2131427415;
			
			public const int clip_vertical = 2131427416;
			
			public const int collapseActionView = 2131427395;
			
			public const int container = 2131427507;
			
			public const int contentPanel = 2131427439;
			
			public const int coordinator = 2131427508;
			
			public const int custom = 2131427446;
			
			public const int customPanel = 2131427445;
			
			public const int dark = 2131427367;
			
			public const int day_selection_grid = 2131427486;
			
			public const int debugTV = 2131427476;
			
			public const int debug_blue_name = 2131427503;
			
			public const int debug_blue_rssi = 2131427504;
			
			public const int decor_content_parent = 2131427459;
			
			public const int default_activity_button = 2131427433;
			
			public const int design_bottom_sheet = 2131427510;
			
			public const int design_menu_item_action_area = 2131427517;
			
			public const int design_menu_item_action_area_stub = 2131427516;
			
			public const int design_menu_item_text = 2131427515;
			
			public const int design_navigation_view = 2131427514;
			
			public const int devices_root = 2131427478;
			
			public const int disableHome = 2131427371;
			
			public const int drawer_container_left = 2131427528;
			
			public const int drawer_container_right = 2131427530;
			
			public const int drawer_root = 2131427519;
			
			public const int edit_query = 2131427463;
			
			public const int end = 2131427386;
			
			public const int end_padder = 2131427595;
			
			public const int enterAlways = 2131427401;
			
			public const int enterAlwaysCollapsed = 2131427402;
			
			public const int exitUntilCollapsed = 2131427403;
			
			public const int expand_activities_button = 2131427431;
			
			public const int expanded_menu = 2131427451;
			
			public const int fill = 2131427417;
			
			public const int fill_horizontal = 2131427418;
			
			public const int fill_vertical = 2131427409;
			
			public const int @fixed = 2131427421;
			
			public const int forever = 2131427425;
			
			public const int framelayout_content = 2131427535;
			
			public const int framelayout_curtain_setting_container = 2131427571;
			
			public const int ghost_view = 2131427338;
			
			public const int grid_item_day_text = 2131427539;
			
			public const int home = 2131427333;
			
			public const int homeAsUp = 2131427372;
			
			public const int hybrid = 2131427356;
			
			public const int icon = 2131427435;
			
			public const int icon_group = 2131427594;
			
			public const int icon_only = 2131427363;
			
			public const int ifRoom = 2131427396;
			
			public const int image = 2131427432;
			
			public const int imagebutton_arrow_right = 2131427576;
			
			public const int imagebutton_battery_low = 2131427602;
			
			public const int imagebutton_content_center = 2131427537;
			
			public const int imagebutton_content_left = 2131427536;
			
			public const int imagebutton_content_right = 2131427538;
			
			public const int imagebutton_device_delete = 2131427570;
			
			public const int imagebutton_toolbar_extra = 2131427604;
			
			public const int imagebutton_toolbar_left = 2131427599;
			
			public const int imagebutton_toolbar_right = 2131427603;
			
			public const int imageview_weather = 2131427522;
			
			public const int imageview_window = 2131427489;
			
			public const int info = 2131427590;
			
			public const int input_email = 2131427544;
			
			public const int input_message = 2131427546;
			
			public const int input_name = 2131427543;
			
			public const int input_password = 2131427557;
			
			public const int input_subject = 2131427545;
			
			public const int italic = 2131427426;
			
			public const int item_touch_helper_previous_elevation = 2131427328;
			
			public const int label_author = 2131427564;
			
			public const int label_date = 2131427565;
			
			public const int label_last_updated = 2131427551;
			
			public const int label_message = 2131427540;
			
			public const int label_text = 2131427566;
			
			public const int label_title = 2131427560;
			
			public const int label_version = 2131427561;
			
			public const int largeLabel = 2131427506;
			
			public const int left = 2131427410;
			
			public const int light = 2131427368;
			
			public const int line1 = 2131427351;
			
			public const int line3 = 2131427352;
			
			public const int linear_config_buttons_container = 2131427494;
			
			public const int linear_done_buttons_container = 2131427500;
			
			public const int linear_nav_buttons_container = 2131427497;
			
			public const int linearlayout_dates_container = 2131427573;
			
			public const int listMode = 2131427369;
			
			public const int listView = 2131427482;
			
			public const int list_attachments = 2131427567;
			
			public const int list_feedback_messages = 2131427555;
			
			public const int list_item = 2131427434;
			
			public const int listview_devices = 2131427480;
			
			public const int listview_left = 2131427529;
			
			public const int listview_right = 2131427531;
			
			public const int listview_settings = 2131427484;
			
			public const int map = 2131427481;
			
			public const int masked = 2131427607;
			
			public const int media_actions = 2131427583;
			
			public const int message = 2131427605;
			
			public const int middle = 2131427387;
			
			public const int mini = 2131427420;
			
			public const int multiply = 2131427377;
			
			public const int myDrawer = 2131427520;
			
			public const int navigation_header_container = 2131427513;
			
			public const int never = 2131427397;
			
			public const int none = 2131427357;
			
			public const int normal = 2131427358;
			
			public const int notification_background = 2131427592;
			
			public const int notification_main_column = 2131427586;
			
			public const int notification_main_column_container = 2131427585;
			
			public const int numberpicker_trigger_edit_hour = 2131427487;
			
			public const int numberpicker_trigger_edit_minutes = 2131427488;
			
			public const int parallax = 2131427413;
			
			public const int parentPanel = 2131427438;
			
			public const int parent_matrix = 2131427339;
			
			public const int pin = 2131427414;
			
			public const int progress_circular = 2131427334;
			
			public const int progress_horizontal = 2131427335;
			
			public const int radio = 2131427454;
			
			public const int right = 2131427411;
			
			public const int right_icon = 2131427591;
			
			public const int right_side = 2131427587;
			
			public const int rootLinearWizard = 2131427491;
			
			public const int satellite = 2131427359;
			
			public const int save_image_matrix = 2131427340;
			
			public const int save_non_transition_alpha = 2131427341;
			
			public const int save_scale_type = 2131427342;
			
			public const int screen = 2131427378;
			
			public const int scroll = 2131427404;
			
			public const int scrollIndicatorDown = 2131427444;
			
			public const int scrollIndicatorUp = 2131427440;
			
			public const int scrollView = 2131427441;
			
			public const int scrollable = 2131427422;
			
			public const int search_badge = 2131427465;
			
			public const int search_bar = 2131427464;
			
			public const int search_button = 2131427466;
			
			public const int search_close_btn = 2131427471;
			
			public const int search_edit_frame = 2131427467;
			
			public const int search_go_btn = 2131427473;
			
			public const int search_mag_icon = 2131427468;
			
			public const int search_plate = 2131427469;
			
			public const int search_src_text = 2131427470;
			
			public const int search_voice_btn = 2131427474;
			
			public const int seekbar_main = 2131427527;
			
			public const int seekbar_setting = 2131427490;
			
			public const int select_dialog_listview = 2131427475;
			
			public const int sendMail = 2131427477;
			
			public const int shortcut = 2131427453;
			
			public const int showCustom = 2131427373;
			
			public const int showHome = 2131427374;
			
			public const int showTitle = 2131427375;
			
			public const int smallLabel = 2131427505;
			
			public const int snack_bar_text = 2131427597;
			
			public const int snackbar_action = 2131427512;
			
			public const int snackbar_action_layout = 2131427598;
			
			public const int snackbar_layout = 2131427596;
			
			public const int snackbar_text = 2131427511;
			
			public const int snap = 2131427405;
			
			public const int spacer = 2131427437;
			
			public const int split_action_bar = 2131427336;
			
			public const int src_atop = 2131427379;
			
			public const int src_in = 2131427380;
			
			public const int src_over = 2131427381;
			
			public const int standard = 2131427364;
			
			public const int start = 2131427412;
			
			public const int status_bar_latest_event_content = 2131427582;
			
			public const int submenuarrow = 2131427455;
			
			public const int submit_area = 2131427472;
			
			public const int tabMode = 2131427370;
			
			public const int terrain = 2131427360;
			
			public const int text = 2131427353;
			
			public const int text2 = 2131427354;
			
			public const int textSpacerNoButtons = 2131427443;
			
			public const int textSpacerNoTitle = 2131427442;
			
			public const int text_headline = 2131427556;
			
			public const int text_input_password_toggle = 2131427518;
			
			public const int textinput_counter = 2131427348;
			
			public const int textinput_error = 2131427349;
			
			public const int textview_battery = 2131427569;
			
			public const int textview_date = 2131427524;
			
			public const int textview_device_name = 2131427568;
			
			public const int textview_headline = 2131427534;
			
			public const int textview_temperature = 2131427523;
			
			public const int textview_time = 2131427574;
			
			public const int textview_toolbar_title = 2131427601;
			
			public const int textview_weather_error = 2131427525;
			
			public const int time = 2131427588;
			
			public const int title = 2131427355;
			
			public const int titleDividerNoCustom = 2131427450;
			
			public const int title_container = 2131427600;
			
			public const int title_template = 2131427448;
			
			public const int toolbar = 2131427479;
			
			public const int top = 2131427400;
			
			public const int topPanel = 2131427447;
			
			public const int touch_outside = 2131427509;
			
			public const int transition_current_scene = 2131427343;
			
			public const int transition_layout_save = 2131427344;
			
			public const int transition_position = 2131427345;
			
			public const int transition_scene_layoutid_cache = 2131427346;
			
			public const int transition_transform = 2131427347;
			
			public const int trigger_settings_root = 2131427485;
			
			public const int triggers_list_elem_text_days = 2131427575;
			
			public const int triggers_root = 2131427483;
			
			public const int uniform = 2131427383;
			
			public const int up = 2131427337;
			
			public const int useLogo = 2131427376;
			
			public const int viewPagerWizardContent = 2131427492;
			
			public const int view_clickconsumer = 2131427532;
			
			public const int view_curtain_setting = 2131427572;
			
			public const int view_header = 2131427559;
			
			public const int view_offset_helper = 2131427350;
			
			public const int visible = 2131427606;
			
			public const int weather_layout = 2131427521;
			
			public const int web_update_details = 2131427563;
			
			public const int wide = 2131427365;
			
			public const int window_photo = 2131427526;
			
			public const int withText = 2131427398;
			
			public const int wizardProgress = 2131427493;
			
			public const int wrap_content = 2131427384;
			
			public const int wrapper_attachments = 2131427547;
			
			public const int wrapper_feedback = 2131427542;
			
			public const int wrapper_feedback_scroll = 2131427541;
			
			public const int wrapper_messages = 2131427550;
			
			public const int wrapper_messages_buttons = 2131427552;
			
			public const int AdditionalContent_LinearLayout = 2131427608;
			
			public const int blinds_seekbar = 2131427610;
			
			public const int buttonWizardCenterFunction = 2131427611;
			
			public const int buttonWizardLeftFunction = 2131427612;
			
			public const int buttonWizardRightFunction = 2131427613;
			
			public const int content_viewpager = 2131427614;
			
			public const int contentSquare = 2131427615;
			
			public const int current_config_btn = 2131427616;
			
			public const int current_or_reconfig_container = 2131427617;
			
			public const int date_picker_hours = 2131427618;
			
			public const int date_picker_minut = 2131427619;
			
			public const int date_text = 2131427620;
			
			public const int day_text = 2131427621;
			
			public const int days_text_view = 2131427622;
			
			public const int DebugSendMailButton = 2131427623;
			
			public const int DebugTextView2 = 2131427624;
			
			public const int delete_button = 2131427625;
			
			public const int devicesMainLayout = 2131427626;
			
			public const int done_btn = 2131427627;
			
			public const int done_container = 2131427628;
			
			public const int done_prev_btn = 2131427629;
			
			public const int frameLayout = 2131427630;
			
			public const int gardelorConnectNetworks = 2131427631;
			
			public const int grid_days = 2131427632;
			
			public const int group_name_text = 2131427633;
			
			public const int headerButton = 2131427634;
			
			public const int headerRight = 2131427635;
			
			public const int headerText = 2131427636;
			
			public const int imagebutton_delete_timer = 2131427637;
			
			public const int imagebutton_left = 2131427638;
			
			public const int imagebutton_right = 2131427639;
			
			public const int imageButtonDevicesDelete = 2131427640;
			
			public const int imageButtonLeft = 2131427641;
			
			public const int imageButtonRight = 2131427642;
			
			public const int left_drawer = 2131427643;
			
			public const int list_view = 2131427644;
			
			public const int list_view2 = 2131427645;
			
			public const int listViewForDevices = 2131427646;
			
			public const int location_toolbar_back = 2131427647;
			
			public const int location_toolbar_confirm = 2131427648;
			
			public const int location_toolbar_title = 2131427649;
			
			public const int low_battery_button = 2131427650;
			
			public const int menu_left = 2131427651;
			
			public const int menu_right = 2131427652;
			
			public const int my_drawer_layout = 2131427653;
			
			public const int nav_container = 2131427654;
			
			public const int nav_prev_btn = 2131427655;
			
			public const int navigation_progress_bar = 2131427656;
			
			public const int next_btn = 2131427657;
			
			public const int reconfig_btn = 2131427658;
			
			public const int right_drawer = 2131427659;
			
			public const int right_drawer_click_consumer = 2131427660;
			
			public const int root_element = 2131427661;
			
			public const int seekBar1 = 2131427662;
			
			public const int setting_view = 2131427663;
			
			public const int sun_background = 2131427664;
			
			public const int temperature_text = 2131427665;
			
			public const int textview_title = 2131427666;
			
			public const int textViewActionBarTitle = 2131427667;
			
			public const int textViewBatteryPercentage = 2131427668;
			
			public const int textViewDeviceName = 2131427669;
			
			public const int textViewWizardHeader = 2131427670;
			
			public const int time_text_view = 2131427671;
			
			public const int triggersLV = 2131427672;
			
			public const int triggersMainLayout = 2131427673;
			
			public const int weather_error = 2131427674;
			
			public const int weather_image = 2131427675;
			
			public const int weather_layout_horizontal = 2131427676;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131165185;
			
			public const int abc_config_activityShortDur = 2131165186;
			
			public const int app_bar_elevation_anim_duration = 2131165190;
			
			public const int bottom_sheet_slide_duration = 2131165191;
			
			public const int cancel_button_image_alpha = 2131165187;
			
			public const int config_tooltipAnimTime = 2131165188;
			
			public const int design_snackbar_text_max_lines = 2131165189;
			
			public const int google_play_services_version = 2131165184;
			
			public const int hide_password_duration = 2131165192;
			
			public const int show_password_duration = 2131165193;
			
			public const int status_bar_notification_info_maxnum = 2131165194;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			public const int abc_action_bar_title_item = 2130903040;
			
			public const int abc_action_bar_up_container = 2130903041;
			
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			
			public const int abc_action_menu_item_layout = 2130903043;
			
			public const int abc_action_menu_layout = 2130903044;
			
			public const int abc_action_mode_bar = 2130903045;
			
			public const int abc_action_mode_close_item_material = 2130903046;
			
			public const int abc_activity_chooser_view = 2130903047;
			
			public const int abc_activity_chooser_view_list_item = 2130903048;
			
			public const int abc_alert_dialog_button_bar_material = 2130903049;
			
			public const int abc_alert_dialog_material = 2130903050;
			
			public const int abc_alert_dialog_title_material = 2130903051;
			
			public const int abc_dialog_title_material = 2130903052;
			
			public const int abc_expanded_menu_layout = 2130903053;
			
			public const int abc_list_menu_item_checkbox = 2130903054;
			
			public const int abc_list_menu_item_icon = 2130903055;
			
			public const int abc_list_menu_item_layout = 2130903056;
			
			public const int abc_list_menu_item_radio = 2130903057;
			
			public const int abc_popup_menu_header_item_layout = 2130903058;
			
			public const int abc_popup_menu_item_layout = 2130903059;
			
			public const int abc_screen_content_include = 2130903060;
			
			public const int abc_screen_simple = 2130903061;
			
			public const int abc_screen_simple_overlay_action_mode = 2130903062;
			
			public const int abc_screen_toolbar = 2130903063;
			
			public const int abc_search_dropdown_item_icons_2line = 2130903064;
			
			public const int abc_search_view = 2130903065;
			
			public const int abc_select_dialog_material = 2130903066;
			
			public const int ActivityDebug = 2130903067;
			
			public const int ActivityDevices = 2130903068;
			
			public const int ActivityLocation = 2130903069;
			
			public const int ActivityGardelorConnect = 2130903070;
			
			public const int ActivityTriggers = 2130903071;
			
			public const int ActivityTriggerSetting = 2130903072;
			
			public const int ActivityWizard = 2130903073;
			
			public const int DebugListElement = 2130903074;
			
			public const int design_bottom_navigation_item = 2130903075;
			
			public const int design_bottom_sheet_dialog = 2130903076;
			
			public const int design_layout_snackbar = 2130903077;
			
			public const int design_layout_snackbar_include = 2130903078;
			
			public const int design_layout_tab_icon = 2130903079;
			
			public const int design_layout_tab_text = 2130903080;
			
			public const int design_menu_item_action_area = 2130903081;
			
			public const int design_navigation_item = 2130903082;
			
			public const int design_navigation_item_header = 2130903083;
			
			public const int design_navigation_item_separator = 2130903084;
			
			public const int design_navigation_item_subheader = 2130903085;
			
			public const int design_navigation_menu = 2130903086;
			
			public const int design_navigation_menu_item = 2130903087;
			
			public const int design_text_input_password_icon = 2130903088;
			
			public const int DrawerMain = 2130903089;
			
			public const int FragmentWizardPage = 2130903090;
			
			public const int GridItemDay = 2130903091;
			
			public const int hockeyapp_activity_expiry_info = 2130903092;
			
			public const int hockeyapp_activity_feedback = 2130903093;
			
			public const int hockeyapp_activity_login = 2130903094;
			
			public const int hockeyapp_activity_update = 2130903095;
			
			public const int hockeyapp_fragment_update = 2130903096;
			
			public const int hockeyapp_view_feedback_message = 2130903097;
			
			public const int ListItemDevice = 2130903098;
			
			public const int ListItemDrawerLeft = 2130903099;
			
			public const int ListItemDrawerTitle = 2130903100;
			
			public const int ListItemTrigger = 2130903101;
			
			public const int NetworkListItem = 2130903102;
			
			public const int notification_action = 2130903103;
			
			public const int notification_action_tombstone = 2130903104;
			
			public const int notification_media_action = 2130903105;
			
			public const int notification_media_cancel_action = 2130903106;
			
			public const int notification_template_big_media = 2130903107;
			
			public const int notification_template_big_media_custom = 2130903108;
			
			public const int notification_template_big_media_narrow = 2130903109;
			
			public const int notification_template_big_media_narrow_custom = 2130903110;
			
			public const int notification_template_custom_big = 2130903111;
			
			public const int notification_template_icon_group = 2130903112;
			
			public const int notification_template_lines_media = 2130903113;
			
			public const int notification_template_media = 2130903114;
			
			public const int notification_template_media_custom = 2130903115;
			
			public const int notification_template_part_chronometer = 2130903116;
			
			public const int notification_template_part_time = 2130903117;
			
			public const int select_dialog_item_material = 2130903118;
			
			public const int select_dialog_multichoice_material = 2130903119;
			
			public const int select_dialog_singlechoice_material = 2130903120;
			
			public const int SnackBar = 2130903121;
			
			public const int support_simple_spinner_dropdown_item = 2130903122;
			
			public const int Toolbar = 2130903123;
			
			public const int tooltip = 2130903124;
			
			public const int dayPickerAdapter = 2130903125;
			
			public const int DebugLayout = 2130903126;
			
			public const int Devices = 2130903127;
			
			public const int DevicesLVItem = 2130903128;
			
			public const int fragment_wizardstep = 2130903129;
			
			public const int GardelorConnect = 2130903130;
			
			public const int GardelorConnectNetworkRow = 2130903131;
			
			public const int LeftDrawerItem = 2130903132;
			
			public const int LeftDrawerItemWithoutAnything = 2130903133;
			
			public const int LocationLayout = 2130903134;
			
			public const int MainLayout = 2130903135;
			
			public const int snack_bar = 2130903136;
			
			public const int TriggerItemLayout = 2130903137;
			
			public const int Triggers = 2130903138;
			
			public const int TriggerSettingActivity = 2130903139;
			
			public const int wizard_activity_layout = 2130903140;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Plurals {
			
			public const int battery_charging_message = 2131689475;
			
			public const int battery_low_message = 2131689476;
			
			public const int dfu_available_message = 2131689473;
			
			public const int firmware_update_preparing = 2131689474;
			
			public const int none_found_devices = 2131689472;
			
			public const int battery_drop_dialog_content = 2131689477;
			
			public const int battery_low_dialog_content = 2131689478;
			
			public const int do_not_close_this_app = 2131689479;
			
			public const int dynamic_devices_not_found = 2131689480;
			
			public const int machine_outdated = 2131689481;
			
			static Plurals() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Plurals() {
			}
		}
		
		public class String {
			
			public const int abc_action_bar_home_description = 2131230737;
			
			public const int abc_action_bar_home_description_format = 2131230738;
			
			public const int abc_action_bar_home_subtitle_description_format = 2131230739;
			
			public const int abc_action_bar_up_description = 2131230740;
			
			public const int abc_action_menu_overflow_description = 2131230741;
			
			public const int abc_action_mode_done = 2131230742;
			
			public const int abc_activity_chooser_view_see_all = 2131230743;
			
			public const int abc_activitychooserview_choose_application = 2131230744;
			
			public const int abc_capital_off = 2131230745;
			
			public const int abc_capital_on = 2131230746;
			
			public const int abc_font_family_body_1_material = 2131230758;
			
			public const int abc_font_family_body_2_material = 2131230759;
			
			public const int abc_font_family_button_material = 2131230760;
			
			public const int abc_font_family_caption_material = 2131230761;
			
			public const int abc_font_family_display_1_material = 2131230762;
			
			public const int abc_font_family_display_2_material = 2131230763;
			
			public const int abc_font_family_display_3_material = 2131230764;
			
			public const int abc_font_family_display_4_material = 2131230765;
			
			public const int abc_font_family_headline_material = 2131230766;
			
			public const int abc_font_family_menu_material = 2131230767;
			
			public const int abc_font_family_subhead_material = 2131230768;
			
			public const int abc_font_family_title_material = 2131230769;
			
			public const int abc_search_hint = 2131230747;
			
			public const int abc_searchview_description_clear = 2131230748;
			
			public const int abc_searchview_description_query = 2131230749;
			
			public const int abc_searchview_description_search = 2131230750;
			
			public const int abc_searchview_description_submit = 2131230751;
			
			public const int abc_searchview_description_voice = 2131230752;
			
			public const int abc_shareactionprovider_share_with = 2131230753;
			
			public const int abc_shareactionprovider_share_with_application = 2131230754;
			
			public const int abc_toolbar_collapse_description = 2131230755;
			
			public const int add_trigger_title = 2131230868;
			
			public const int adding_trigger_to_devices = 2131230910;
			
			public const int adding_triggers = 2131230893;
			
			public const int appbar_scrolling_view_behavior = 2131230770;
			
			public const int attach_chain = 2131230871;
			
			public const int battery_charging_title = 2131230955;
			
			public const int battery_is_low = 2131230899;
			
			public const int battery_low_title = 2131230898;
			
			public const int bottom_sheet_behavior = 2131230771;
			
			public const int cancel = 2131230888;
			
			public const int center_shades = 2131230875;
			
			public const int character_counter_pattern = 2131230772;
			
			public const int check_location_settings_button = 2131230951;
			
			public const int click_map = 2131230890;
			
			public const int close = 2131230889;
			
			public const int close_shades = 2131230876;
			
			public const int common_google_play_services_enable_button = 2131230721;
			
			public const int common_google_play_services_enable_text = 2131230722;
			
			public const int common_google_play_services_enable_title = 2131230723;
			
			public const int common_google_play_services_install_button = 2131230724;
			
			public const int common_google_play_services_install_text = 2131230725;
			
			public const int common_google_play_services_install_title = 2131230726;
			
			public const int common_google_play_services_notification_ticker = 2131230727;
			
			public const int common_google_play_services_unknown_issue = 2131230720;
			
			public const int common_google_play_services_unsupported_text = 2131230728;
			
			public const int common_google_play_services_update_button = 2131230729;
			
			public const int common_google_play_services_update_text = 2131230730;
			
			public const int common_google_play_services_update_title = 2131230731;
			
			public const int common_google_play_services_updating_text = 2131230732;
			
			public const int common_google_play_services_wear_update_text = 2131230733;
			
			public const int common_open_on_phone = 2131230734;
			
			public const int common_signin_button_text = 2131230735;
			
			public const int common_signin_button_text_long = 2131230736;
			
			public const int configuring = 2131230874;
			
			public const int confirm_delete = 2131230916;
			
			public const int confirm_device_delete = 2131230915;
			
			public const int confirm_trigger_delete = 2131230918;
			
			public const int congrats = 2131230873;
			
			public const int connecting_devices = 2131230934;
			
			public const int connecting_failed_message = 2131230926;
			
			public const int connecting_failed_title = 2131230925;
			
			public const int connecting_failed_wizard_message = 2131230927;
			
			public const int connecting_to_rise = 2131230870;
			
			public const int connection_failure_title = 2131230928;
			
			public const int continue_string = 2131230965;
			
			public const int current_settings = 2131230879;
			
			public const int delete_group = 2131230862;
			
			public const int deleting_device = 2131230913;
			
			public const int devices = 2131230861;
			
			public const int dfu_aborted_message_main = 2131230937;
			
			public const int dfu_aborted_message_wizard = 2131230936;
			
			public const int dfu_aborted_title = 2131230935;
			
			public const int dfu_available_title = 2131230940;
			
			public const int dfu_error_message = 2131230939;
			
			public const int dfu_error_title = 2131230938;
			
			public const int done = 2131230883;
			
			public const int edit_trigger_title = 2131230867;
			
			public const int enable_bt_to_use_app = 2131230914;
			
			public const int enable_internet = 2131230894;
			
			public const int enable_location_message = 2131230950;
			
			public const int enable_location_title = 2131230949;
			
			public const int everyday = 2131230974;
			
			public const int exit_app = 2131230952;
			
			public const int exit_wizard = 2131230922;
			
			public const int finishing_touches = 2131230912;
			
			public const int fri = 2131230972;
			
			public const int groups = 2131230866;
			
			public const int have_you_placed = 2131230945;
			
			public const int help = 2131230966;
			
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131230779;
			
			public const int hockeyapp_crash_dialog_message = 2131230780;
			
			public const int hockeyapp_crash_dialog_negative_button = 2131230781;
			
			public const int hockeyapp_crash_dialog_neutral_button = 2131230782;
			
			public const int hockeyapp_crash_dialog_positive_button = 2131230783;
			
			public const int hockeyapp_crash_dialog_title = 2131230784;
			
			public const int hockeyapp_dialog_error_message = 2131230785;
			
			public const int hockeyapp_dialog_error_title = 2131230786;
			
			public const int hockeyapp_dialog_negative_button = 2131230787;
			
			public const int hockeyapp_dialog_positive_button = 2131230788;
			
			public const int hockeyapp_download_failed_dialog_message = 2131230789;
			
			public const int hockeyapp_download_failed_dialog_negative_button = 2131230790;
			
			public const int hockeyapp_download_failed_dialog_positive_button = 2131230791;
			
			public const int hockeyapp_download_failed_dialog_title = 2131230792;
			
			public const int hockeyapp_error_no_network_message = 2131230793;
			
			public const int hockeyapp_expiry_info_text = 2131230794;
			
			public const int hockeyapp_expiry_info_title = 2131230795;
			
			public const int hockeyapp_feedback_attach_file = 2131230796;
			
			public const int hockeyapp_feedback_attach_picture = 2131230797;
			
			public const int hockeyapp_feedback_attachment_added = 2131230798;
			
			public const int hockeyapp_feedback_attachment_button_text = 2131230799;
			
			public const int hockeyapp_feedback_attachment_error = 2131230800;
			
			public const int hockeyapp_feedback_attachment_loading = 2131230801;
			
			public const int hockeyapp_feedback_attachment_remove_description = 2131230802;
			
			public const int hockeyapp_feedback_attachment_removed = 2131230803;
			
			public const int hockeyapp_feedback_email_hint = 2131230804;
			
			public const int hockeyapp_feedback_email_hint_required = 2131230805;
			
			public const int hockeyapp_feedback_failed_text = 2131230806;
			
			public const int hockeyapp_feedback_failed_title = 2131230807;
			
			public const int hockeyapp_feedback_fetching_feedback_text = 2131230808;
			
			public const int hockeyapp_feedback_generic_error = 2131230809;
			
			public const int hockeyapp_feedback_last_updated_text = 2131230810;
			
			public const int hockeyapp_feedback_max_attachments_allowed = 2131230811;
			
			public const int hockeyapp_feedback_message_hint = 2131230812;
			
			public const int hockeyapp_feedback_message_hint_required = 2131230813;
			
			public const int hockeyapp_feedback_name_hint = 2131230814;
			
			public const int hockeyapp_feedback_name_hint_required = 2131230815;
			
			public const int hockeyapp_feedback_refresh_button_text = 2131230816;
			
			public const int hockeyapp_feedback_response_button_text = 2131230817;
			
			public const int hockeyapp_feedback_select_file = 2131230818;
			
			public const int hockeyapp_feedback_select_picture = 2131230819;
			
			public const int hockeyapp_feedback_send_button_text = 2131230820;
			
			public const int hockeyapp_feedback_send_generic_error = 2131230821;
			
			public const int hockeyapp_feedback_send_network_error = 2131230822;
			
			public const int hockeyapp_feedback_sending_feedback_text = 2131230823;
			
			public const int hockeyapp_feedback_sent_toast = 2131230824;
			
			public const int hockeyapp_feedback_subject_hint = 2131230825;
			
			public const int hockeyapp_feedback_subject_hint_required = 2131230826;
			
			public const int hockeyapp_feedback_title = 2131230827;
			
			public const int hockeyapp_feedback_validate_email_empty = 2131230828;
			
			public const int hockeyapp_feedback_validate_email_error = 2131230829;
			
			public const int hockeyapp_feedback_validate_name_error = 2131230830;
			
			public const int hockeyapp_feedback_validate_subject_error = 2131230831;
			
			public const int hockeyapp_feedback_validate_text_error = 2131230832;
			
			public const int hockeyapp_login_email_hint = 2131230833;
			
			public const int hockeyapp_login_email_hint_required = 2131230834;
			
			public const int hockeyapp_login_headline_text = 2131230835;
			
			public const int hockeyapp_login_headline_text_email_only = 2131230836;
			
			public const int hockeyapp_login_login_button_text = 2131230837;
			
			public const int hockeyapp_login_missing_credentials_toast = 2131230838;
			
			public const int hockeyapp_login_password_hint = 2131230839;
			
			public const int hockeyapp_login_password_hint_required = 2131230840;
			
			public const int hockeyapp_paint_dialog_message = 2131230841;
			
			public const int hockeyapp_paint_dialog_negative_button = 2131230842;
			
			public const int hockeyapp_paint_dialog_neutral_button = 2131230843;
			
			public const int hockeyapp_paint_dialog_positive_button = 2131230844;
			
			public const int hockeyapp_paint_indicator_toast = 2131230845;
			
			public const int hockeyapp_paint_menu_clear = 2131230846;
			
			public const int hockeyapp_paint_menu_save = 2131230847;
			
			public const int hockeyapp_paint_menu_undo = 2131230848;
			
			public const int hockeyapp_permission_dialog_negative_button = 2131230849;
			
			public const int hockeyapp_permission_dialog_positive_button = 2131230850;
			
			public const int hockeyapp_permission_update_message = 2131230851;
			
			public const int hockeyapp_permission_update_title = 2131230852;
			
			public const int hockeyapp_update_button = 2131230853;
			
			public const int hockeyapp_update_dialog_message = 2131230854;
			
			public const int hockeyapp_update_dialog_negative_button = 2131230855;
			
			public const int hockeyapp_update_dialog_positive_button = 2131230856;
			
			public const int hockeyapp_update_dialog_title = 2131230857;
			
			public const int hockeyapp_update_mandatory_toast = 2131230858;
			
			public const int hockeyapp_update_version_details_label = 2131230859;
			
			public const int hold_next_to = 2131230869;
			
			public const int horrible_message = 2131230944;
			
			public const int horrible_title = 2131230943;
			
			public const int info_activate = 2131230920;
			
			public const int info_title = 2131230919;
			
			public const int library_name = 2131230778;
			
			public const int location = 2131230884;
			
			public const int location_confirm = 2131230892;
			
			public const int location_dialog_title = 2131230886;
			
			public const int max_devices_reached = 2131230923;
			
			public const int max_devices_title = 2131230924;
			
			public const int mon = 2131230968;
			
			public const int mount_to_wall = 2131230872;
			
			public const int name_empty_error = 2131230901;
			
			public const int name_invalid_char_error = 2131230902;
			
			public const int name_unique_error = 2131230903;
			
			public const int next = 2131230881;
			
			public const int no = 2131230930;
			
			public const int no_internet_connection = 2131230895;
			
			public const int no_user_location = 2131230896;
			
			public const int not_connected_to_any_device = 2131230962;
			
			public const int ok = 2131230887;
			
			public const int one_one_scan_result = 2131230956;
			
			public const int one_some_scan_result = 2131230957;
			
			public const int open_shades = 2131230877;
			
			public const int password_toggle_content_description = 2131230773;
			
			public const int path_password_eye = 2131230774;
			
			public const int path_password_eye_mask_strike_through = 2131230775;
			
			public const int path_password_eye_mask_visible = 2131230776;
			
			public const int path_password_strike_through = 2131230777;
			
			public const int place_location_on_map = 2131230907;
			
			public const int placeholder_group_name = 2131230865;
			
			public const int preconf_rise_found = 2131230864;
			
			public const int prev = 2131230882;
			
			public const int previous_location = 2131230897;
			
			public const int rationale_external = 2131230947;
			
			public const int rationale_external_title = 2131230946;
			
			public const int rationale_location_scan = 2131230948;
			
			public const int reconfigure = 2131230880;
			
			public const int reconfigure_message = 2131230932;
			
			public const int reconfigure_title = 2131230931;
			
			public const int removing_trigger_from_devices = 2131230909;
			
			public const int rescan = 2131230900;
			
			public const int retry = 2131230929;
			
			public const int rise_found = 2131230863;
			
			public const int sat = 2131230973;
			
			public const int scan_not_found_title = 2131230921;
			
			public const int scanning_devices = 2131230933;
			
			public const int search_menu_title = 2131230756;
			
			public const int select_group = 2131230878;
			
			public const int smart_shades_connected_count = 2131230960;
			
			public const int some_devices_not_connected = 2131230964;
			
			public const int some_one_scan_result = 2131230958;
			
			public const int some_some_scan_result = 2131230959;
			
			public const int status_bar_notification_info_overflow = 2131230757;
			
			public const int summary_location = 2131230885;
			
			public const int sun = 2131230967;
			
			public const int syncing_triggers_on_devices = 2131230911;
			
			public const int thu = 2131230971;
			
			public const int trigger_count_error = 2131230906;
			
			public const int trigger_time_error = 2131230904;
			
			public const int trigger_time_error_days = 2131230905;
			
			public const int triggers = 2131230860;
			
			public const int tue = 2131230969;
			
			public const int turn_off_airplane_mode_message = 2131230954;
			
			public const int turn_off_airplane_mode_title = 2131230953;
			
			public const int unable_to_save_trigger = 2131230961;
			
			public const int updating_firmware_progress = 2131230942;
			
			public const int updating_firmware_title = 2131230941;
			
			public const int updating_trigger_on_devices = 2131230908;
			
			public const int warning = 2131230963;
			
			public const int wed = 2131230970;
			
			public const int yes = 2131230917;
			
			public const int your_location = 2131230891;
			
			public const int add_new_timer = 2131230975;
			
			public const int AirplaneModeOn = 2131230976;
			
			public const int alert_dialog_delete_button = 2131230977;
			
			public const int alert_dialog_delete_group_message = 2131230978;
			
			public const int alert_dialog_delete_group_title = 2131230979;
			
			public const int alert_dialog_negative = 2131230980;
			
			public const int alert_dialog_positive = 2131230981;
			
			public const int alert_dialog_title = 2131230982;
			
			public const int AlertDialogCancel = 2131230983;
			
			public const int AlertDialogRetry = 2131230984;
			
			public const int allow_locations_message = 2131230985;
			
			public const int allow_locations_title = 2131230986;
			
			public const int android_services = 2131230987;
			
			public const int battery_almost_empty_body = 2131230988;
			
			public const int battery_almost_empty_title = 2131230989;
			
			public const int battery_drop_dialog_title = 2131230990;
			
			public const int battery_low_dialog_title = 2131230991;
			
			public const int bluetooth_needed = 2131230992;
			
			public const int buttonTextNo = 2131230993;
			
			public const int buttonTextOk = 2131230994;
			
			public const int Cancel = 2131230995;
			
			public const int cancel_button = 2131230996;
			
			public const int cant_turn_location_on_automatically_popup = 2131230997;
			
			public const int center_shades_first = 2131230998;
			
			public const int center_shades_first_blind_close = 2131230999;
			
			public const int center_shades_second = 2131231000;
			
			public const int changing_countdown = 2131231001;
			
			public const int congrats_header = 2131231002;
			
			public const int ConnectionFailedPleaseEnableBluetooth = 2131231003;
			
			public const int ConnectionTimeoutHelp = 2131231004;
			
			public const int ConnectionTimeoutHelpTitle = 2131231005;
			
			public const int could_not_resolve_user_location = 2131231006;
			
			public const int couldnt_connect_title = 2131231007;
			
			public const int Delete = 2131231008;
			
			public const int DeleteQuestion = 2131231009;
			
			public const int deleting_countdown = 2131231010;
			
			public const int deleting_countdown_title = 2131231011;
			
			public const int deleting_timer_confirm = 2131231012;
			
			public const int DeletingBlind = 2131231013;
			
			public const int detection_connecting = 2131231014;
			
			public const int detection_preconfigured_connected = 2131231015;
			
			public const int detection_search_active_device = 2131231016;
			
			public const int detection_unkown_device = 2131231017;
			
			public const int DeviceLimitReachedDialogMessage = 2131231018;
			
			public const int devices_not_found = 2131231019;
			
			public const int DevicesOrMotors = 2131231020;
			
			public const int dfu_aborted_message = 2131231021;
			
			public const int dfu_communication_error_message = 2131231022;
			
			public const int dfu_dialog_title = 2131231023;
			
			public const int dfu_error_code = 2131231024;
			
			public const int dynamic_some_devices_not_found = 2131231025;
			
			public const int dynamic_some_devices_not_found_multiple = 2131231026;
			
			public const int dynamic_some_devices_not_found_multiple_1 = 2131231027;
			
			public const int dynamic_some_devices_not_found_multiple_2 = 2131231028;
			
			public const int Editgroup = 2131231029;
			
			public const int enable_button = 2131231030;
			
			public const int Error = 2131231031;
			
			public const int error_dialog_title = 2131231032;
			
			public const int error_starting_setup_wizard_body = 2131231033;
			
			public const int error_starting_setup_wizard_title = 2131231034;
			
			public const int every_day = 2131231035;
			
			public const int exit = 2131231036;
			
			public const int finishing_message = 2131231037;
			
			public const int friday = 2131231038;
			
			public const int friday_short = 2131231039;
			
			public const int grant_permission_write_message = 2131231040;
			
			public const int Groups = 2131231041;
			
			public const int Location_Error_Title = 2131231042;
			
			public const int location_permission_rationale_for_rise_detection = 2131231043;
			
			public const int Max8alert = 2131231044;
			
			public const int maybe_later = 2131231045;
			
			public const int monday = 2131231046;
			
			public const int monday_short = 2131231047;
			
			public const int mount_shades = 2131231048;
			
			public const int no_cancel = 2131231049;
			
			public const int no_internet = 2131231050;
			
			public const int no_selected_for_timer = 2131231051;
			
			public const int NoLocationSetError = 2131231052;
			
			public const int notAllConnectedGroup = 2131231053;
			
			public const int notAllConnectedGroupContent = 2131231054;
			
			public const int notConnectedGroup = 2131231055;
			
			public const int notConnectedGroupContent = 2131231056;
			
			public const int Ok = 2131231057;
			
			public const int OK = 2131231058;
			
			public const int ok_screen_lock_password_maximum_confirm = 2131231059;
			
			public const int permission_needed_for_firmware_update = 2131231060;
			
			public const int permission_title = 2131231061;
			
			public const int PermissionSnack = 2131231062;
			
			public const int please_enable_bt_1 = 2131231063;
			
			public const int please_turn_off_airplane_mode_popup = 2131231064;
			
			public const int reconfigure_dialog_body = 2131231065;
			
			public const int reconfigure_dialog_title = 2131231066;
			
			public const int rise_requires_bluetooth = 2131231067;
			
			public const int saturday = 2131231068;
			
			public const int saturday_short = 2131231069;
			
			public const int scan_again = 2131231070;
			
			public const int select_group_header = 2131231071;
			
			public const int setup_wizard_connecting_indefinitely_timed_out_message = 2131231072;
			
			public const int snackbar_connected_devices = 2131231073;
			
			public const int snackbar_disable = 2131231074;
			
			public const int snackbar_help = 2131231075;
			
			public const int snackbar_missing_devices = 2131231076;
			
			public const int snackbar_reconnect = 2131231077;
			
			public const int sunday = 2131231078;
			
			public const int sunday_short = 2131231079;
			
			public const int syncing_countdowns = 2131231080;
			
			public const int SyncingTriggers = 2131231081;
			
			public const int thursday = 2131231082;
			
			public const int thursday_short = 2131231083;
			
			public const int tigger_conflict_info = 2131231084;
			
			public const int timer_label = 2131231085;
			
			public const int toast_invalid_group_name = 2131231086;
			
			public const int toast_nonascii_name = 2131231087;
			
			public const int toast_unique_name = 2131231088;
			
			public const int Toolbar_Location = 2131231089;
			
			public const int Triggers = 2131231090;
			
			public const int tuesday = 2131231091;
			
			public const int tuesday_short = 2131231092;
			
			public const int turn_on_location_for_scanning_description = 2131231093;
			
			public const int turn_on_location_title = 2131231094;
			
			public const int updating_firmware = 2131231095;
			
			public const int upload_progress = 2131231096;
			
			public const int user_location_not_set = 2131231097;
			
			public const int wednesday = 2131231098;
			
			public const int wednesday_short = 2131231099;
			
			public const int wiz_step_enable_dialog = 2131231100;
			
			public const int wiz_step_enable_dialog_body = 2131231101;
			
			public const int wiz_step_enable_header = 2131231102;
			
			public const int @continue = 2131231103;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
