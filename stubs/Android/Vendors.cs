// Stand-in for the HockeyApp crash reporter and the Nordic DFU library (DfuLibraryAndroid): the
// calls the app makes, plus the resource ids the app's designer class hands them. Crash reports
// are not sent anywhere; a firmware update is not run (the app's update check is disabled).
using System;
using Android.App;
using Android.Content;

namespace HockeyApp
{
	public partial class Resource
	{
		public static class Color
		{
			public static int hockeyapp_background_header;
			public static int hockeyapp_background_light;
			public static int hockeyapp_background_white;
			public static int hockeyapp_button_background;
			public static int hockeyapp_button_background_pressed;
			public static int hockeyapp_button_background_selected;
			public static int hockeyapp_text_black;
			public static int hockeyapp_text_light;
			public static int hockeyapp_text_normal;
			public static int hockeyapp_text_white;
		}
		public static class Drawable
		{
			public static int hockeyapp_btn_background;
		}
		public static class Id
		{
			public static int button_add_response;
			public static int button_attachment;
			public static int button_login;
			public static int button_refresh;
			public static int button_send;
			public static int button_update;
			public static int input_email;
			public static int input_message;
			public static int input_name;
			public static int input_password;
			public static int input_subject;
			public static int label_author;
			public static int label_date;
			public static int label_last_updated;
			public static int label_message;
			public static int label_text;
			public static int label_title;
			public static int label_version;
			public static int list_attachments;
			public static int list_feedback_messages;
			public static int text_headline;
			public static int view_header;
			public static int web_update_details;
			public static int wrapper_attachments;
			public static int wrapper_feedback;
			public static int wrapper_feedback_scroll;
			public static int wrapper_messages;
			public static int wrapper_messages_buttons;
		}
		public static class Layout
		{
			public static int hockeyapp_activity_expiry_info;
			public static int hockeyapp_activity_feedback;
			public static int hockeyapp_activity_login;
			public static int hockeyapp_activity_update;
			public static int hockeyapp_fragment_update;
			public static int hockeyapp_view_feedback_message;
		}
		public static class String
		{
			public static int hockeyapp_crash_dialog_app_name_fallback;
			public static int hockeyapp_crash_dialog_message;
			public static int hockeyapp_crash_dialog_negative_button;
			public static int hockeyapp_crash_dialog_neutral_button;
			public static int hockeyapp_crash_dialog_positive_button;
			public static int hockeyapp_crash_dialog_title;
			public static int hockeyapp_dialog_error_message;
			public static int hockeyapp_dialog_error_title;
			public static int hockeyapp_dialog_negative_button;
			public static int hockeyapp_dialog_positive_button;
			public static int hockeyapp_download_failed_dialog_message;
			public static int hockeyapp_download_failed_dialog_negative_button;
			public static int hockeyapp_download_failed_dialog_positive_button;
			public static int hockeyapp_download_failed_dialog_title;
			public static int hockeyapp_error_no_network_message;
			public static int hockeyapp_expiry_info_text;
			public static int hockeyapp_expiry_info_title;
			public static int hockeyapp_feedback_attach_file;
			public static int hockeyapp_feedback_attach_picture;
			public static int hockeyapp_feedback_attachment_added;
			public static int hockeyapp_feedback_attachment_button_text;
			public static int hockeyapp_feedback_attachment_error;
			public static int hockeyapp_feedback_attachment_loading;
			public static int hockeyapp_feedback_attachment_remove_description;
			public static int hockeyapp_feedback_attachment_removed;
			public static int hockeyapp_feedback_email_hint;
			public static int hockeyapp_feedback_email_hint_required;
			public static int hockeyapp_feedback_failed_text;
			public static int hockeyapp_feedback_failed_title;
			public static int hockeyapp_feedback_fetching_feedback_text;
			public static int hockeyapp_feedback_generic_error;
			public static int hockeyapp_feedback_last_updated_text;
			public static int hockeyapp_feedback_max_attachments_allowed;
			public static int hockeyapp_feedback_message_hint;
			public static int hockeyapp_feedback_message_hint_required;
			public static int hockeyapp_feedback_name_hint;
			public static int hockeyapp_feedback_name_hint_required;
			public static int hockeyapp_feedback_refresh_button_text;
			public static int hockeyapp_feedback_response_button_text;
			public static int hockeyapp_feedback_select_file;
			public static int hockeyapp_feedback_select_picture;
			public static int hockeyapp_feedback_send_button_text;
			public static int hockeyapp_feedback_send_generic_error;
			public static int hockeyapp_feedback_send_network_error;
			public static int hockeyapp_feedback_sending_feedback_text;
			public static int hockeyapp_feedback_sent_toast;
			public static int hockeyapp_feedback_subject_hint;
			public static int hockeyapp_feedback_subject_hint_required;
			public static int hockeyapp_feedback_title;
			public static int hockeyapp_feedback_validate_email_empty;
			public static int hockeyapp_feedback_validate_email_error;
			public static int hockeyapp_feedback_validate_name_error;
			public static int hockeyapp_feedback_validate_subject_error;
			public static int hockeyapp_feedback_validate_text_error;
			public static int hockeyapp_login_email_hint;
			public static int hockeyapp_login_email_hint_required;
			public static int hockeyapp_login_headline_text;
			public static int hockeyapp_login_headline_text_email_only;
			public static int hockeyapp_login_login_button_text;
			public static int hockeyapp_login_missing_credentials_toast;
			public static int hockeyapp_login_password_hint;
			public static int hockeyapp_login_password_hint_required;
			public static int hockeyapp_paint_dialog_message;
			public static int hockeyapp_paint_dialog_negative_button;
			public static int hockeyapp_paint_dialog_neutral_button;
			public static int hockeyapp_paint_dialog_positive_button;
			public static int hockeyapp_paint_indicator_toast;
			public static int hockeyapp_paint_menu_clear;
			public static int hockeyapp_paint_menu_save;
			public static int hockeyapp_paint_menu_undo;
			public static int hockeyapp_permission_dialog_negative_button;
			public static int hockeyapp_permission_dialog_positive_button;
			public static int hockeyapp_permission_update_message;
			public static int hockeyapp_permission_update_title;
			public static int hockeyapp_update_button;
			public static int hockeyapp_update_dialog_message;
			public static int hockeyapp_update_dialog_negative_button;
			public static int hockeyapp_update_dialog_positive_button;
			public static int hockeyapp_update_dialog_title;
			public static int hockeyapp_update_mandatory_toast;
			public static int hockeyapp_update_version_details_label;
			public static int library_name;
		}
		public static class Style
		{
			public static int HockeyApp_ButtonStyle;
			public static int HockeyApp_EditTextStyle;
			public static int HockeyApp_SingleLineInputStyle;
		}
	}
}

namespace HockeyApp.Android
{
	public abstract class CrashManagerListener : Java.Lang.Object
	{
		public virtual bool IncludeDeviceData() => false;
		public virtual bool ShouldAutoUploadCrashes() => false;
		public virtual void OnCrashesSent() { }
	}

	public static class CrashManager
	{
		public static bool TerminateOnUnobservedTaskException { get; set; } = true;
		public static CrashManagerListener Listener { get; private set; }

		/// <summary>
		/// The context and app id are ignored in this stub, which only keeps the listener;
		/// HockeyApp's Register installs its crash handling and checks for stored crash reports to
		/// send.
		/// </summary>
		public static void Register(Context context, string appId, CrashManagerListener listener)
		{
			Listener = listener;
		}
	}
}

namespace DfuLibraryAndroid
{
	public partial class Resource
	{
		public static class Attribute
		{
			public static int font;
			public static int fontProviderAuthority;
			public static int fontProviderCerts;
			public static int fontProviderFetchStrategy;
			public static int fontProviderFetchTimeout;
			public static int fontProviderPackage;
			public static int fontProviderQuery;
			public static int fontStyle;
			public static int fontWeight;
		}
		public static class Boolean
		{
			public static int abc_action_bar_embed_tabs;
		}
		public static class Color
		{
			public static int notification_action_color_filter;
			public static int notification_icon_bg_color;
			public static int notification_material_background_media_default_color;
			public static int primary_text_default_material_dark;
			public static int ripple_material_light;
			public static int secondary_text_default_material_dark;
			public static int secondary_text_default_material_light;
		}
		public static class Dimension
		{
			public static int compat_button_inset_horizontal_material;
			public static int compat_button_inset_vertical_material;
			public static int compat_button_padding_horizontal_material;
			public static int compat_button_padding_vertical_material;
			public static int compat_control_corner_material;
			public static int notification_action_icon_size;
			public static int notification_action_text_size;
			public static int notification_big_circle_margin;
			public static int notification_content_margin_start;
			public static int notification_large_icon_height;
			public static int notification_large_icon_width;
			public static int notification_main_column_padding_top;
			public static int notification_media_narrow_margin;
			public static int notification_right_icon_size;
			public static int notification_right_side_padding_top;
			public static int notification_small_icon_background_padding;
			public static int notification_small_icon_size_as_large;
			public static int notification_subtext_size;
			public static int notification_top_pad;
			public static int notification_top_pad_large_text;
		}
		public static class Drawable
		{
			public static int ic_action_notify_cancel;
			public static int ic_stat_notify_dfu;
			public static int notification_action_background;
			public static int notification_bg;
			public static int notification_bg_low;
			public static int notification_bg_low_normal;
			public static int notification_bg_low_pressed;
			public static int notification_bg_normal;
			public static int notification_bg_normal_pressed;
			public static int notification_icon_background;
			public static int notification_template_icon_bg;
			public static int notification_template_icon_low_bg;
			public static int notification_tile_bg;
			public static int notify_panel_notification_icon_bg;
		}
		public static class Id
		{
			public static int action0;
			public static int action_container;
			public static int action_divider;
			public static int action_image;
			public static int action_text;
			public static int actions;
			public static int async;
			public static int blocking;
			public static int cancel_action;
			public static int chronometer;
			public static int end_padder;
			public static int forever;
			public static int icon;
			public static int icon_group;
			public static int info;
			public static int italic;
			public static int line1;
			public static int line3;
			public static int media_actions;
			public static int normal;
			public static int notification_background;
			public static int notification_main_column;
			public static int notification_main_column_container;
			public static int right_icon;
			public static int right_side;
			public static int status_bar_latest_event_content;
			public static int text;
			public static int text2;
			public static int time;
			public static int title;
		}
		public static class Integer
		{
			public static int cancel_button_image_alpha;
			public static int status_bar_notification_info_maxnum;
		}
		public static class Layout
		{
			public static int notification_action;
			public static int notification_action_tombstone;
			public static int notification_media_action;
			public static int notification_media_cancel_action;
			public static int notification_template_big_media;
			public static int notification_template_big_media_custom;
			public static int notification_template_big_media_narrow;
			public static int notification_template_big_media_narrow_custom;
			public static int notification_template_custom_big;
			public static int notification_template_icon_group;
			public static int notification_template_lines_media;
			public static int notification_template_media;
			public static int notification_template_media_custom;
			public static int notification_template_part_chronometer;
			public static int notification_template_part_time;
		}
		public static class String
		{
			public static int status_bar_notification_info_overflow;
		}
		public static class Style
		{
			public static int TextAppearance_Compat_Notification;
			public static int TextAppearance_Compat_Notification_Info;
			public static int TextAppearance_Compat_Notification_Info_Media;
			public static int TextAppearance_Compat_Notification_Line2;
			public static int TextAppearance_Compat_Notification_Line2_Media;
			public static int TextAppearance_Compat_Notification_Media;
			public static int TextAppearance_Compat_Notification_Time;
			public static int TextAppearance_Compat_Notification_Time_Media;
			public static int TextAppearance_Compat_Notification_Title;
			public static int TextAppearance_Compat_Notification_Title_Media;
			public static int Widget_Compat_NotificationActionContainer;
			public static int Widget_Compat_NotificationActionText;
		}
		public static class Styleable
		{
			public static int[] FontFamily;
			public static int FontFamily_fontProviderAuthority;
			public static int FontFamily_fontProviderCerts;
			public static int FontFamily_fontProviderFetchStrategy;
			public static int FontFamily_fontProviderFetchTimeout;
			public static int FontFamily_fontProviderPackage;
			public static int FontFamily_fontProviderQuery;
			public static int[] FontFamilyFont;
			public static int FontFamilyFont_font;
			public static int FontFamilyFont_fontStyle;
			public static int FontFamilyFont_fontWeight;
		}
	}

	public static class DfuValues
	{
		public const string BroadcastProgress = "no.nordicsemi.android.dfu.broadcast.BROADCAST_PROGRESS";
		public const string BroadcastError = "no.nordicsemi.android.dfu.broadcast.BROADCAST_ERROR";
		public const string ExtraData = "no.nordicsemi.android.dfu.extra.EXTRA_DATA";
		public const string ExtraErrorType = "no.nordicsemi.android.dfu.extra.EXTRA_ERROR_TYPE";
		public const string ExtraDeviceAddress = "no.nordicsemi.android.dfu.extra.EXTRA_DEVICE_ADDRESS";
		public const string ExtraDeviceName = "no.nordicsemi.android.dfu.extra.EXTRA_DEVICE_NAME";
		public const string ExtraFileMimeType = "no.nordicsemi.android.dfu.extra.EXTRA_MIME_TYPE";
		public const string ExtraFilePath = "no.nordicsemi.android.dfu.extra.EXTRA_FILE_PATH";
		public const string MimeTypeOctetStream = "application/octet-stream";
	}

	/// <summary>The update service; starting it does nothing here.</summary>
	public class DfuBaseService : Java.Lang.Object
	{
	}
}
