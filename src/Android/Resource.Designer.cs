#pragma warning disable 1591

namespace CyviRo.Android {
	[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource ()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
		}
			
		public static void UpdateIdValues()
		{
			global::DfuLibraryAndroid.Resource.Attribute.font = global::CyviRo.Android.Resource.Attribute.font;
			global::DfuLibraryAndroid.Resource.Attribute.fontProviderAuthority = global::CyviRo.Android.Resource.Attribute.fontProviderAuthority;
			global::DfuLibraryAndroid.Resource.Attribute.fontProviderCerts = global::CyviRo.Android.Resource.Attribute.fontProviderCerts;
			global::DfuLibraryAndroid.Resource.Attribute.fontProviderFetchStrategy = global::CyviRo.Android.Resource.Attribute.fontProviderFetchStrategy;
			global::DfuLibraryAndroid.Resource.Attribute.fontProviderFetchTimeout = global::CyviRo.Android.Resource.Attribute.fontProviderFetchTimeout;
			global::DfuLibraryAndroid.Resource.Attribute.fontProviderPackage = global::CyviRo.Android.Resource.Attribute.fontProviderPackage;
			global::DfuLibraryAndroid.Resource.Attribute.fontProviderQuery = global::CyviRo.Android.Resource.Attribute.fontProviderQuery;
			global::DfuLibraryAndroid.Resource.Attribute.fontStyle = global::CyviRo.Android.Resource.Attribute.fontStyle;
			global::DfuLibraryAndroid.Resource.Attribute.fontWeight = global::CyviRo.Android.Resource.Attribute.fontWeight;
			global::DfuLibraryAndroid.Resource.Boolean.abc_action_bar_embed_tabs = global::CyviRo.Android.Resource.Boolean.abc_action_bar_embed_tabs;
			global::DfuLibraryAndroid.Resource.Color.notification_action_color_filter = global::CyviRo.Android.Resource.Color.notification_action_color_filter;
			global::DfuLibraryAndroid.Resource.Color.notification_icon_bg_color = global::CyviRo.Android.Resource.Color.notification_icon_bg_color;
			global::DfuLibraryAndroid.Resource.Color.notification_material_background_media_default_color = global::CyviRo.Android.Resource.Color.notification_material_background_media_default_color;
			global::DfuLibraryAndroid.Resource.Color.primary_text_default_material_dark = global::CyviRo.Android.Resource.Color.primary_text_default_material_dark;
			global::DfuLibraryAndroid.Resource.Color.ripple_material_light = global::CyviRo.Android.Resource.Color.ripple_material_light;
			global::DfuLibraryAndroid.Resource.Color.secondary_text_default_material_dark = global::CyviRo.Android.Resource.Color.secondary_text_default_material_dark;
			global::DfuLibraryAndroid.Resource.Color.secondary_text_default_material_light = global::CyviRo.Android.Resource.Color.secondary_text_default_material_light;
			global::DfuLibraryAndroid.Resource.Dimension.compat_button_inset_horizontal_material = global::CyviRo.Android.Resource.Dimension.compat_button_inset_horizontal_material;
			global::DfuLibraryAndroid.Resource.Dimension.compat_button_inset_vertical_material = global::CyviRo.Android.Resource.Dimension.compat_button_inset_vertical_material;
			global::DfuLibraryAndroid.Resource.Dimension.compat_button_padding_horizontal_material = global::CyviRo.Android.Resource.Dimension.compat_button_padding_horizontal_material;
			global::DfuLibraryAndroid.Resource.Dimension.compat_button_padding_vertical_material = global::CyviRo.Android.Resource.Dimension.compat_button_padding_vertical_material;
			global::DfuLibraryAndroid.Resource.Dimension.compat_control_corner_material = global::CyviRo.Android.Resource.Dimension.compat_control_corner_material;
			global::DfuLibraryAndroid.Resource.Dimension.notification_action_icon_size = global::CyviRo.Android.Resource.Dimension.notification_action_icon_size;
			global::DfuLibraryAndroid.Resource.Dimension.notification_action_text_size = global::CyviRo.Android.Resource.Dimension.notification_action_text_size;
			global::DfuLibraryAndroid.Resource.Dimension.notification_big_circle_margin = global::CyviRo.Android.Resource.Dimension.notification_big_circle_margin;
			global::DfuLibraryAndroid.Resource.Dimension.notification_content_margin_start = global::CyviRo.Android.Resource.Dimension.notification_content_margin_start;
			global::DfuLibraryAndroid.Resource.Dimension.notification_large_icon_height = global::CyviRo.Android.Resource.Dimension.notification_large_icon_height;
			global::DfuLibraryAndroid.Resource.Dimension.notification_large_icon_width = global::CyviRo.Android.Resource.Dimension.notification_large_icon_width;
			global::DfuLibraryAndroid.Resource.Dimension.notification_main_column_padding_top = global::CyviRo.Android.Resource.Dimension.notification_main_column_padding_top;
			global::DfuLibraryAndroid.Resource.Dimension.notification_media_narrow_margin = global::CyviRo.Android.Resource.Dimension.notification_media_narrow_margin;
			global::DfuLibraryAndroid.Resource.Dimension.notification_right_icon_size = global::CyviRo.Android.Resource.Dimension.notification_right_icon_size;
			global::DfuLibraryAndroid.Resource.Dimension.notification_right_side_padding_top = global::CyviRo.Android.Resource.Dimension.notification_right_side_padding_top;
			global::DfuLibraryAndroid.Resource.Dimension.notification_small_icon_background_padding = global::CyviRo.Android.Resource.Dimension.notification_small_icon_background_padding;
			global::DfuLibraryAndroid.Resource.Dimension.notification_small_icon_size_as_large = global::CyviRo.Android.Resource.Dimension.notification_small_icon_size_as_large;
			global::DfuLibraryAndroid.Resource.Dimension.notification_subtext_size = global::CyviRo.Android.Resource.Dimension.notification_subtext_size;
			global::DfuLibraryAndroid.Resource.Dimension.notification_top_pad = global::CyviRo.Android.Resource.Dimension.notification_top_pad;
			global::DfuLibraryAndroid.Resource.Dimension.notification_top_pad_large_text = global::CyviRo.Android.Resource.Dimension.notification_top_pad_large_text;
			global::DfuLibraryAndroid.Resource.Drawable.ic_action_notify_cancel = global::CyviRo.Android.Resource.Drawable.ic_action_notify_cancel;
			global::DfuLibraryAndroid.Resource.Drawable.ic_stat_notify_dfu = global::CyviRo.Android.Resource.Drawable.ic_stat_notify_dfu;
			global::DfuLibraryAndroid.Resource.Drawable.notification_action_background = global::CyviRo.Android.Resource.Drawable.notification_action_background;
			global::DfuLibraryAndroid.Resource.Drawable.notification_bg = global::CyviRo.Android.Resource.Drawable.notification_bg;
			global::DfuLibraryAndroid.Resource.Drawable.notification_bg_low = global::CyviRo.Android.Resource.Drawable.notification_bg_low;
			global::DfuLibraryAndroid.Resource.Drawable.notification_bg_low_normal = global::CyviRo.Android.Resource.Drawable.notification_bg_low_normal;
			global::DfuLibraryAndroid.Resource.Drawable.notification_bg_low_pressed = global::CyviRo.Android.Resource.Drawable.notification_bg_low_pressed;
			global::DfuLibraryAndroid.Resource.Drawable.notification_bg_normal = global::CyviRo.Android.Resource.Drawable.notification_bg_normal;
			global::DfuLibraryAndroid.Resource.Drawable.notification_bg_normal_pressed = global::CyviRo.Android.Resource.Drawable.notification_bg_normal_pressed;
			global::DfuLibraryAndroid.Resource.Drawable.notification_icon_background = global::CyviRo.Android.Resource.Drawable.notification_icon_background;
			global::DfuLibraryAndroid.Resource.Drawable.notification_template_icon_bg = global::CyviRo.Android.Resource.Drawable.notification_template_icon_bg;
			global::DfuLibraryAndroid.Resource.Drawable.notification_template_icon_low_bg = global::CyviRo.Android.Resource.Drawable.notification_template_icon_low_bg;
			global::DfuLibraryAndroid.Resource.Drawable.notification_tile_bg = global::CyviRo.Android.Resource.Drawable.notification_tile_bg;
			global::DfuLibraryAndroid.Resource.Drawable.notify_panel_notification_icon_bg = global::CyviRo.Android.Resource.Drawable.notify_panel_notification_icon_bg;
			global::DfuLibraryAndroid.Resource.Id.action0 = global::CyviRo.Android.Resource.Id.action0;
			global::DfuLibraryAndroid.Resource.Id.action_container = global::CyviRo.Android.Resource.Id.action_container;
			global::DfuLibraryAndroid.Resource.Id.action_divider = global::CyviRo.Android.Resource.Id.action_divider;
			global::DfuLibraryAndroid.Resource.Id.action_image = global::CyviRo.Android.Resource.Id.action_image;
			global::DfuLibraryAndroid.Resource.Id.action_text = global::CyviRo.Android.Resource.Id.action_text;
			global::DfuLibraryAndroid.Resource.Id.actions = global::CyviRo.Android.Resource.Id.actions;
			global::DfuLibraryAndroid.Resource.Id.async = global::CyviRo.Android.Resource.Id.async;
			global::DfuLibraryAndroid.Resource.Id.blocking = global::CyviRo.Android.Resource.Id.blocking;
			global::DfuLibraryAndroid.Resource.Id.cancel_action = global::CyviRo.Android.Resource.Id.cancel_action;
			global::DfuLibraryAndroid.Resource.Id.chronometer = global::CyviRo.Android.Resource.Id.chronometer;
			global::DfuLibraryAndroid.Resource.Id.end_padder = global::CyviRo.Android.Resource.Id.end_padder;
			global::DfuLibraryAndroid.Resource.Id.forever = global::CyviRo.Android.Resource.Id.forever;
			global::DfuLibraryAndroid.Resource.Id.icon = global::CyviRo.Android.Resource.Id.icon;
			global::DfuLibraryAndroid.Resource.Id.icon_group = global::CyviRo.Android.Resource.Id.icon_group;
			global::DfuLibraryAndroid.Resource.Id.info = global::CyviRo.Android.Resource.Id.info;
			global::DfuLibraryAndroid.Resource.Id.italic = global::CyviRo.Android.Resource.Id.italic;
			global::DfuLibraryAndroid.Resource.Id.line1 = global::CyviRo.Android.Resource.Id.line1;
			global::DfuLibraryAndroid.Resource.Id.line3 = global::CyviRo.Android.Resource.Id.line3;
			global::DfuLibraryAndroid.Resource.Id.media_actions = global::CyviRo.Android.Resource.Id.media_actions;
			global::DfuLibraryAndroid.Resource.Id.normal = global::CyviRo.Android.Resource.Id.normal;
			global::DfuLibraryAndroid.Resource.Id.notification_background = global::CyviRo.Android.Resource.Id.notification_background;
			global::DfuLibraryAndroid.Resource.Id.notification_main_column = global::CyviRo.Android.Resource.Id.notification_main_column;
			global::DfuLibraryAndroid.Resource.Id.notification_main_column_container = global::CyviRo.Android.Resource.Id.notification_main_column_container;
			global::DfuLibraryAndroid.Resource.Id.right_icon = global::CyviRo.Android.Resource.Id.right_icon;
			global::DfuLibraryAndroid.Resource.Id.right_side = global::CyviRo.Android.Resource.Id.right_side;
			global::DfuLibraryAndroid.Resource.Id.status_bar_latest_event_content = global::CyviRo.Android.Resource.Id.status_bar_latest_event_content;
			global::DfuLibraryAndroid.Resource.Id.text = global::CyviRo.Android.Resource.Id.text;
			global::DfuLibraryAndroid.Resource.Id.text2 = global::CyviRo.Android.Resource.Id.text2;
			global::DfuLibraryAndroid.Resource.Id.time = global::CyviRo.Android.Resource.Id.time;
			global::DfuLibraryAndroid.Resource.Id.title = global::CyviRo.Android.Resource.Id.title;
			global::DfuLibraryAndroid.Resource.Integer.cancel_button_image_alpha = global::CyviRo.Android.Resource.Integer.cancel_button_image_alpha;
			global::DfuLibraryAndroid.Resource.Integer.status_bar_notification_info_maxnum = global::CyviRo.Android.Resource.Integer.status_bar_notification_info_maxnum;
			global::DfuLibraryAndroid.Resource.Layout.notification_action = global::CyviRo.Android.Resource.Layout.notification_action;
			global::DfuLibraryAndroid.Resource.Layout.notification_action_tombstone = global::CyviRo.Android.Resource.Layout.notification_action_tombstone;
			global::DfuLibraryAndroid.Resource.Layout.notification_media_action = global::CyviRo.Android.Resource.Layout.notification_media_action;
			global::DfuLibraryAndroid.Resource.Layout.notification_media_cancel_action = global::CyviRo.Android.Resource.Layout.notification_media_cancel_action;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_big_media = global::CyviRo.Android.Resource.Layout.notification_template_big_media;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_big_media_custom = global::CyviRo.Android.Resource.Layout.notification_template_big_media_custom;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_big_media_narrow = global::CyviRo.Android.Resource.Layout.notification_template_big_media_narrow;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_big_media_narrow_custom = global::CyviRo.Android.Resource.Layout.notification_template_big_media_narrow_custom;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_custom_big = global::CyviRo.Android.Resource.Layout.notification_template_custom_big;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_icon_group = global::CyviRo.Android.Resource.Layout.notification_template_icon_group;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_lines_media = global::CyviRo.Android.Resource.Layout.notification_template_lines_media;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_media = global::CyviRo.Android.Resource.Layout.notification_template_media;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_media_custom = global::CyviRo.Android.Resource.Layout.notification_template_media_custom;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_part_chronometer = global::CyviRo.Android.Resource.Layout.notification_template_part_chronometer;
			global::DfuLibraryAndroid.Resource.Layout.notification_template_part_time = global::CyviRo.Android.Resource.Layout.notification_template_part_time;
			global::DfuLibraryAndroid.Resource.String.status_bar_notification_info_overflow = global::CyviRo.Android.Resource.String.status_bar_notification_info_overflow;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Info = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Info;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Info_Media = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Info_Media;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Line2 = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Line2;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Line2_Media = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Line2_Media;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Media = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Media;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Time = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Time;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Time_Media = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Time_Media;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Title = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Title;
			global::DfuLibraryAndroid.Resource.Style.TextAppearance_Compat_Notification_Title_Media = global::CyviRo.Android.Resource.Style.TextAppearance_Compat_Notification_Title_Media;
			global::DfuLibraryAndroid.Resource.Style.Widget_Compat_NotificationActionContainer = global::CyviRo.Android.Resource.Style.Widget_Compat_NotificationActionContainer;
			global::DfuLibraryAndroid.Resource.Style.Widget_Compat_NotificationActionText = global::CyviRo.Android.Resource.Style.Widget_Compat_NotificationActionText;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamily = global::CyviRo.Android.Resource.Styleable.FontFamily;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamily_fontProviderAuthority = global::CyviRo.Android.Resource.Styleable.FontFamily_fontProviderAuthority;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamily_fontProviderCerts = global::CyviRo.Android.Resource.Styleable.FontFamily_fontProviderCerts;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamily_fontProviderFetchStrategy = global::CyviRo.Android.Resource.Styleable.FontFamily_fontProviderFetchStrategy;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamily_fontProviderFetchTimeout = global::CyviRo.Android.Resource.Styleable.FontFamily_fontProviderFetchTimeout;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamily_fontProviderPackage = global::CyviRo.Android.Resource.Styleable.FontFamily_fontProviderPackage;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamily_fontProviderQuery = global::CyviRo.Android.Resource.Styleable.FontFamily_fontProviderQuery;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamilyFont = global::CyviRo.Android.Resource.Styleable.FontFamilyFont;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamilyFont_font = global::CyviRo.Android.Resource.Styleable.FontFamilyFont_font;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamilyFont_fontStyle = global::CyviRo.Android.Resource.Styleable.FontFamilyFont_fontStyle;
			global::DfuLibraryAndroid.Resource.Styleable.FontFamilyFont_fontWeight = global::CyviRo.Android.Resource.Styleable.FontFamilyFont_fontWeight;
			global::HockeyApp.Resource.Color.hockeyapp_background_header = global::CyviRo.Android.Resource.Color.hockeyapp_background_header;
			global::HockeyApp.Resource.Color.hockeyapp_background_light = global::CyviRo.Android.Resource.Color.hockeyapp_background_light;
			global::HockeyApp.Resource.Color.hockeyapp_background_white = global::CyviRo.Android.Resource.Color.hockeyapp_background_white;
			global::HockeyApp.Resource.Color.hockeyapp_button_background = global::CyviRo.Android.Resource.Color.hockeyapp_button_background;
			global::HockeyApp.Resource.Color.hockeyapp_button_background_pressed = global::CyviRo.Android.Resource.Color.hockeyapp_button_background_pressed;
			global::HockeyApp.Resource.Color.hockeyapp_button_background_selected = global::CyviRo.Android.Resource.Color.hockeyapp_button_background_selected;
			global::HockeyApp.Resource.Color.hockeyapp_text_black = global::CyviRo.Android.Resource.Color.hockeyapp_text_black;
			global::HockeyApp.Resource.Color.hockeyapp_text_light = global::CyviRo.Android.Resource.Color.hockeyapp_text_light;
			global::HockeyApp.Resource.Color.hockeyapp_text_normal = global::CyviRo.Android.Resource.Color.hockeyapp_text_normal;
			global::HockeyApp.Resource.Color.hockeyapp_text_white = global::CyviRo.Android.Resource.Color.hockeyapp_text_white;
			global::HockeyApp.Resource.Drawable.hockeyapp_btn_background = global::CyviRo.Android.Resource.Drawable.hockeyapp_btn_background;
			global::HockeyApp.Resource.Id.button_add_response = global::CyviRo.Android.Resource.Id.button_add_response;
			global::HockeyApp.Resource.Id.button_attachment = global::CyviRo.Android.Resource.Id.button_attachment;
			global::HockeyApp.Resource.Id.button_login = global::CyviRo.Android.Resource.Id.button_login;
			global::HockeyApp.Resource.Id.button_refresh = global::CyviRo.Android.Resource.Id.button_refresh;
			global::HockeyApp.Resource.Id.button_send = global::CyviRo.Android.Resource.Id.button_send;
			global::HockeyApp.Resource.Id.button_update = global::CyviRo.Android.Resource.Id.button_update;
			global::HockeyApp.Resource.Id.input_email = global::CyviRo.Android.Resource.Id.input_email;
			global::HockeyApp.Resource.Id.input_message = global::CyviRo.Android.Resource.Id.input_message;
			global::HockeyApp.Resource.Id.input_name = global::CyviRo.Android.Resource.Id.input_name;
			global::HockeyApp.Resource.Id.input_password = global::CyviRo.Android.Resource.Id.input_password;
			global::HockeyApp.Resource.Id.input_subject = global::CyviRo.Android.Resource.Id.input_subject;
			global::HockeyApp.Resource.Id.label_author = global::CyviRo.Android.Resource.Id.label_author;
			global::HockeyApp.Resource.Id.label_date = global::CyviRo.Android.Resource.Id.label_date;
			global::HockeyApp.Resource.Id.label_last_updated = global::CyviRo.Android.Resource.Id.label_last_updated;
			global::HockeyApp.Resource.Id.label_message = global::CyviRo.Android.Resource.Id.label_message;
			global::HockeyApp.Resource.Id.label_text = global::CyviRo.Android.Resource.Id.label_text;
			global::HockeyApp.Resource.Id.label_title = global::CyviRo.Android.Resource.Id.label_title;
			global::HockeyApp.Resource.Id.label_version = global::CyviRo.Android.Resource.Id.label_version;
			global::HockeyApp.Resource.Id.list_attachments = global::CyviRo.Android.Resource.Id.list_attachments;
			global::HockeyApp.Resource.Id.list_feedback_messages = global::CyviRo.Android.Resource.Id.list_feedback_messages;
			global::HockeyApp.Resource.Id.text_headline = global::CyviRo.Android.Resource.Id.text_headline;
			global::HockeyApp.Resource.Id.view_header = global::CyviRo.Android.Resource.Id.view_header;
			global::HockeyApp.Resource.Id.web_update_details = global::CyviRo.Android.Resource.Id.web_update_details;
			global::HockeyApp.Resource.Id.wrapper_attachments = global::CyviRo.Android.Resource.Id.wrapper_attachments;
			global::HockeyApp.Resource.Id.wrapper_feedback = global::CyviRo.Android.Resource.Id.wrapper_feedback;
			global::HockeyApp.Resource.Id.wrapper_feedback_scroll = global::CyviRo.Android.Resource.Id.wrapper_feedback_scroll;
			global::HockeyApp.Resource.Id.wrapper_messages = global::CyviRo.Android.Resource.Id.wrapper_messages;
			global::HockeyApp.Resource.Id.wrapper_messages_buttons = global::CyviRo.Android.Resource.Id.wrapper_messages_buttons;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_expiry_info = global::CyviRo.Android.Resource.Layout.hockeyapp_activity_expiry_info;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_feedback = global::CyviRo.Android.Resource.Layout.hockeyapp_activity_feedback;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_login = global::CyviRo.Android.Resource.Layout.hockeyapp_activity_login;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_update = global::CyviRo.Android.Resource.Layout.hockeyapp_activity_update;
			global::HockeyApp.Resource.Layout.hockeyapp_fragment_update = global::CyviRo.Android.Resource.Layout.hockeyapp_fragment_update;
			global::HockeyApp.Resource.Layout.hockeyapp_view_feedback_message = global::CyviRo.Android.Resource.Layout.hockeyapp_view_feedback_message;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_app_name_fallback = global::CyviRo.Android.Resource.String.hockeyapp_crash_dialog_app_name_fallback;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_message = global::CyviRo.Android.Resource.String.hockeyapp_crash_dialog_message;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_negative_button = global::CyviRo.Android.Resource.String.hockeyapp_crash_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_neutral_button = global::CyviRo.Android.Resource.String.hockeyapp_crash_dialog_neutral_button;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_positive_button = global::CyviRo.Android.Resource.String.hockeyapp_crash_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_title = global::CyviRo.Android.Resource.String.hockeyapp_crash_dialog_title;
			global::HockeyApp.Resource.String.hockeyapp_dialog_error_message = global::CyviRo.Android.Resource.String.hockeyapp_dialog_error_message;
			global::HockeyApp.Resource.String.hockeyapp_dialog_error_title = global::CyviRo.Android.Resource.String.hockeyapp_dialog_error_title;
			global::HockeyApp.Resource.String.hockeyapp_dialog_negative_button = global::CyviRo.Android.Resource.String.hockeyapp_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_dialog_positive_button = global::CyviRo.Android.Resource.String.hockeyapp_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_message = global::CyviRo.Android.Resource.String.hockeyapp_download_failed_dialog_message;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_negative_button = global::CyviRo.Android.Resource.String.hockeyapp_download_failed_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_positive_button = global::CyviRo.Android.Resource.String.hockeyapp_download_failed_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_title = global::CyviRo.Android.Resource.String.hockeyapp_download_failed_dialog_title;
			global::HockeyApp.Resource.String.hockeyapp_error_no_network_message = global::CyviRo.Android.Resource.String.hockeyapp_error_no_network_message;
			global::HockeyApp.Resource.String.hockeyapp_expiry_info_text = global::CyviRo.Android.Resource.String.hockeyapp_expiry_info_text;
			global::HockeyApp.Resource.String.hockeyapp_expiry_info_title = global::CyviRo.Android.Resource.String.hockeyapp_expiry_info_title;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attach_file = global::CyviRo.Android.Resource.String.hockeyapp_feedback_attach_file;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attach_picture = global::CyviRo.Android.Resource.String.hockeyapp_feedback_attach_picture;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_added = global::CyviRo.Android.Resource.String.hockeyapp_feedback_attachment_added;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_button_text = global::CyviRo.Android.Resource.String.hockeyapp_feedback_attachment_button_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_error = global::CyviRo.Android.Resource.String.hockeyapp_feedback_attachment_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_loading = global::CyviRo.Android.Resource.String.hockeyapp_feedback_attachment_loading;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_remove_description = global::CyviRo.Android.Resource.String.hockeyapp_feedback_attachment_remove_description;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_removed = global::CyviRo.Android.Resource.String.hockeyapp_feedback_attachment_removed;
			global::HockeyApp.Resource.String.hockeyapp_feedback_email_hint = global::CyviRo.Android.Resource.String.hockeyapp_feedback_email_hint;
			global::HockeyApp.Resource.String.hockeyapp_feedback_email_hint_required = global::CyviRo.Android.Resource.String.hockeyapp_feedback_email_hint_required;
			global::HockeyApp.Resource.String.hockeyapp_feedback_failed_text = global::CyviRo.Android.Resource.String.hockeyapp_feedback_failed_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_failed_title = global::CyviRo.Android.Resource.String.hockeyapp_feedback_failed_title;
			global::HockeyApp.Resource.String.hockeyapp_feedback_fetching_feedback_text = global::CyviRo.Android.Resource.String.hockeyapp_feedback_fetching_feedback_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_generic_error = global::CyviRo.Android.Resource.String.hockeyapp_feedback_generic_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_last_updated_text = global::CyviRo.Android.Resource.String.hockeyapp_feedback_last_updated_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_max_attachments_allowed = global::CyviRo.Android.Resource.String.hockeyapp_feedback_max_attachments_allowed;
			global::HockeyApp.Resource.String.hockeyapp_feedback_message_hint = global::CyviRo.Android.Resource.String.hockeyapp_feedback_message_hint;
			global::HockeyApp.Resource.String.hockeyapp_feedback_message_hint_required = global::CyviRo.Android.Resource.String.hockeyapp_feedback_message_hint_required;
			global::HockeyApp.Resource.String.hockeyapp_feedback_name_hint = global::CyviRo.Android.Resource.String.hockeyapp_feedback_name_hint;
			global::HockeyApp.Resource.String.hockeyapp_feedback_name_hint_required = global::CyviRo.Android.Resource.String.hockeyapp_feedback_name_hint_required;
			global::HockeyApp.Resource.String.hockeyapp_feedback_refresh_button_text = global::CyviRo.Android.Resource.String.hockeyapp_feedback_refresh_button_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_response_button_text = global::CyviRo.Android.Resource.String.hockeyapp_feedback_response_button_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_select_file = global::CyviRo.Android.Resource.String.hockeyapp_feedback_select_file;
			global::HockeyApp.Resource.String.hockeyapp_feedback_select_picture = global::CyviRo.Android.Resource.String.hockeyapp_feedback_select_picture;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_button_text = global::CyviRo.Android.Resource.String.hockeyapp_feedback_send_button_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_generic_error = global::CyviRo.Android.Resource.String.hockeyapp_feedback_send_generic_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_network_error = global::CyviRo.Android.Resource.String.hockeyapp_feedback_send_network_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_sending_feedback_text = global::CyviRo.Android.Resource.String.hockeyapp_feedback_sending_feedback_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_sent_toast = global::CyviRo.Android.Resource.String.hockeyapp_feedback_sent_toast;
			global::HockeyApp.Resource.String.hockeyapp_feedback_subject_hint = global::CyviRo.Android.Resource.String.hockeyapp_feedback_subject_hint;
			global::HockeyApp.Resource.String.hockeyapp_feedback_subject_hint_required = global::CyviRo.Android.Resource.String.hockeyapp_feedback_subject_hint_required;
			global::HockeyApp.Resource.String.hockeyapp_feedback_title = global::CyviRo.Android.Resource.String.hockeyapp_feedback_title;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_email_empty = global::CyviRo.Android.Resource.String.hockeyapp_feedback_validate_email_empty;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_email_error = global::CyviRo.Android.Resource.String.hockeyapp_feedback_validate_email_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_name_error = global::CyviRo.Android.Resource.String.hockeyapp_feedback_validate_name_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_subject_error = global::CyviRo.Android.Resource.String.hockeyapp_feedback_validate_subject_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_text_error = global::CyviRo.Android.Resource.String.hockeyapp_feedback_validate_text_error;
			global::HockeyApp.Resource.String.hockeyapp_login_email_hint = global::CyviRo.Android.Resource.String.hockeyapp_login_email_hint;
			global::HockeyApp.Resource.String.hockeyapp_login_email_hint_required = global::CyviRo.Android.Resource.String.hockeyapp_login_email_hint_required;
			global::HockeyApp.Resource.String.hockeyapp_login_headline_text = global::CyviRo.Android.Resource.String.hockeyapp_login_headline_text;
			global::HockeyApp.Resource.String.hockeyapp_login_headline_text_email_only = global::CyviRo.Android.Resource.String.hockeyapp_login_headline_text_email_only;
			global::HockeyApp.Resource.String.hockeyapp_login_login_button_text = global::CyviRo.Android.Resource.String.hockeyapp_login_login_button_text;
			global::HockeyApp.Resource.String.hockeyapp_login_missing_credentials_toast = global::CyviRo.Android.Resource.String.hockeyapp_login_missing_credentials_toast;
			global::HockeyApp.Resource.String.hockeyapp_login_password_hint = global::CyviRo.Android.Resource.String.hockeyapp_login_password_hint;
			global::HockeyApp.Resource.String.hockeyapp_login_password_hint_required = global::CyviRo.Android.Resource.String.hockeyapp_login_password_hint_required;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_message = global::CyviRo.Android.Resource.String.hockeyapp_paint_dialog_message;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_negative_button = global::CyviRo.Android.Resource.String.hockeyapp_paint_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_neutral_button = global::CyviRo.Android.Resource.String.hockeyapp_paint_dialog_neutral_button;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_positive_button = global::CyviRo.Android.Resource.String.hockeyapp_paint_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_paint_indicator_toast = global::CyviRo.Android.Resource.String.hockeyapp_paint_indicator_toast;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_clear = global::CyviRo.Android.Resource.String.hockeyapp_paint_menu_clear;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_save = global::CyviRo.Android.Resource.String.hockeyapp_paint_menu_save;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_undo = global::CyviRo.Android.Resource.String.hockeyapp_paint_menu_undo;
			global::HockeyApp.Resource.String.hockeyapp_permission_dialog_negative_button = global::CyviRo.Android.Resource.String.hockeyapp_permission_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_permission_dialog_positive_button = global::CyviRo.Android.Resource.String.hockeyapp_permission_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_permission_update_message = global::CyviRo.Android.Resource.String.hockeyapp_permission_update_message;
			global::HockeyApp.Resource.String.hockeyapp_permission_update_title = global::CyviRo.Android.Resource.String.hockeyapp_permission_update_title;
			global::HockeyApp.Resource.String.hockeyapp_update_button = global::CyviRo.Android.Resource.String.hockeyapp_update_button;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_message = global::CyviRo.Android.Resource.String.hockeyapp_update_dialog_message;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_negative_button = global::CyviRo.Android.Resource.String.hockeyapp_update_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_positive_button = global::CyviRo.Android.Resource.String.hockeyapp_update_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_title = global::CyviRo.Android.Resource.String.hockeyapp_update_dialog_title;
			global::HockeyApp.Resource.String.hockeyapp_update_mandatory_toast = global::CyviRo.Android.Resource.String.hockeyapp_update_mandatory_toast;
			global::HockeyApp.Resource.String.hockeyapp_update_version_details_label = global::CyviRo.Android.Resource.String.hockeyapp_update_version_details_label;
			global::HockeyApp.Resource.String.library_name = global::CyviRo.Android.Resource.String.library_name;
			global::HockeyApp.Resource.Style.HockeyApp_ButtonStyle = global::CyviRo.Android.Resource.Style.HockeyApp_ButtonStyle;
			global::HockeyApp.Resource.Style.HockeyApp_EditTextStyle = global::CyviRo.Android.Resource.Style.HockeyApp_EditTextStyle;
			global::HockeyApp.Resource.Style.HockeyApp_SingleLineInputStyle = global::CyviRo.Android.Resource.Style.HockeyApp_SingleLineInputStyle;
		}
		
		public Resource() {
		}
		
		public class Animation {
			
			// aapt resource value: 0x7f040000
			public const int abc_fade_in = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_fade_out = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_grow_fade_in_from_bottom = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_popup_enter = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_popup_exit = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_shrink_fade_out_from_bottom = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_slide_in_bottom = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_slide_in_top = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_slide_out_bottom = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_slide_out_top = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int design_bottom_sheet_slide_in = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int design_bottom_sheet_slide_out = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int design_snackbar_in = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int design_snackbar_out = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int tooltip_enter = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int tooltip_exit = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int slide_in = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int slide_out = 2130968593;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Animator {
			
			// aapt resource value: 0x7f050000
			public const int design_appbar_state_list_animator = 2131034112;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
		}
		
		public class Array {
			
			// aapt resource value: 0x7f0e0000
			public const int location_dialog_choices = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int CheckLocation = 2131623937;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int customColoredRipple = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int font = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int fontProviderAuthority = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int fontProviderCerts = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int fontProviderFetchStrategy = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int fontProviderFetchTimeout = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int fontProviderPackage = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int fontProviderQuery = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int fontStyle = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int fontWeight = 2130771977;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean {
			
			// aapt resource value: 0x7f060000
			public const int abc_action_bar_embed_tabs = 2131099648;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f090000
			public const int bgDawn = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int bgDay = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int bgDusk = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int bgNight = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int bgPreDawn = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int bgSunrise = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int bgSunset = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int bgTwilight = 2131296263;
			
			// aapt resource value: 0x7f090008
			public const int customBlackTransparent = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int hockeyapp_background_header = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int hockeyapp_background_light = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int hockeyapp_background_white = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int hockeyapp_button_background = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int hockeyapp_button_background_pressed = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int hockeyapp_button_background_selected = 2131296270;
			
			// aapt resource value: 0x7f09000f
			public const int hockeyapp_text_black = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int hockeyapp_text_light = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int hockeyapp_text_normal = 2131296273;
			
			// aapt resource value: 0x7f090012
			public const int hockeyapp_text_white = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int notification_action_color_filter = 2131296275;
			
			// aapt resource value: 0x7f090014
			public const int notification_icon_bg_color = 2131296276;
			
			// aapt resource value: 0x7f090015
			public const int notification_material_background_media_default_color = 2131296277;
			
			// aapt resource value: 0x7f090016
			public const int primary = 2131296278;
			
			// aapt resource value: 0x7f090017
			public const int primary_text_default_material_dark = 2131296279;
			
			// aapt resource value: 0x7f090018
			public const int ripple_material_light = 2131296280;
			
			// aapt resource value: 0x7f090019
			public const int secondary_text_default_material_dark = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int secondary_text_default_material_light = 2131296282;
			
			// aapt resource value: 0x7f09001b
			public const int selected_dayschedule = 2131296283;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f0c0000
			public const int HockeyApp_ButtonStyle = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int HockeyApp_EditTextStyle = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int HockeyApp_SingleLineInputStyle = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int TextAppearance_Compat_Notification = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int TextAppearance_Compat_Notification_Info = 2131492868;
			
			// aapt resource value: 0x7f0c0005
			public const int TextAppearance_Compat_Notification_Info_Media = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int TextAppearance_Compat_Notification_Line2 = 2131492870;
			
			// aapt resource value: 0x7f0c0007
			public const int TextAppearance_Compat_Notification_Line2_Media = 2131492871;
			
			// aapt resource value: 0x7f0c0008
			public const int TextAppearance_Compat_Notification_Media = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int TextAppearance_Compat_Notification_Time = 2131492873;
			
			// aapt resource value: 0x7f0c000a
			public const int TextAppearance_Compat_Notification_Time_Media = 2131492874;
			
			// aapt resource value: 0x7f0c000b
			public const int TextAppearance_Compat_Notification_Title = 2131492875;
			
			// aapt resource value: 0x7f0c000c
			public const int TextAppearance_Compat_Notification_Title_Media = 2131492876;
			
			// aapt resource value: 0x7f0c000d
			public const int Widget_Compat_NotificationActionContainer = 2131492877;
			
			// aapt resource value: 0x7f0c000e
			public const int Widget_Compat_NotificationActionText = 2131492878;
			
			// aapt resource value: 0x7f0c000f
			public const int Widget_CustomSnackBar_Button = 2131492879;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] FontFamily = new int[] {
					2130771970, 2130771971, 2130771972, 2130771973, 2130771974, 2130771975};
			
			// aapt resource value: 0
			public const int FontFamily_fontProviderAuthority = 0;
			
			// aapt resource value: 1
			public const int FontFamily_fontProviderCerts = 1;
			
			// aapt resource value: 2
			public const int FontFamily_fontProviderFetchStrategy = 2;
			
			// aapt resource value: 3
			public const int FontFamily_fontProviderFetchTimeout = 3;
			
			// aapt resource value: 4
			public const int FontFamily_fontProviderPackage = 4;
			
			// aapt resource value: 5
			public const int FontFamily_fontProviderQuery = 5;
			
			public static int[] FontFamilyFont = new int[] {
					2130771969, 2130771976, 2130771977};
			
			// aapt resource value: 0
			public const int FontFamilyFont_font = 0;
			
			// aapt resource value: 1
			public const int FontFamilyFont_fontStyle = 1;
			
			// aapt resource value: 2
			public const int FontFamilyFont_fontWeight = 2;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
