/*
 * Lets the user create, edit or delete one scheduled trigger for a device group, and lists a
 * group's triggers in TriggerSettingActivity's companion adapter. The list adapter gathers the
 * triggers from every peripheral of the group, sorts them and opens the setting screen with the
 * group name and trigger ID as intent extras. The setting screen reads those extras to pick adding
 * or editing mode, fills the pickers, seek bar and day grid, and on save or delete sends the
 * request through the group and shows a progress dialog. Replies come back through the group's
 * TriggerSuccess and TriggerFail events, which are subscribed only between OnResume and OnPause.
 * Those handlers use the recorded action to clean up local lists and close the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Android.Content.PM;

namespace CyviRo.Android
{
    /// <summary>
    /// Locked to portrait; the layout and its pickers are built for that orientation only.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class TriggerSettingActivity : CustomActivity
    {
        /// <summary>
        /// Set once in OnCreate: Editing when a trigger ID extra was passed, otherwise Adding. It
        /// decides the title, whether the delete button shows and which group call Save makes.
        /// </summary>
        private SettingMode TriggerSettingMode;
        private Group group;
        /// <summary>
        /// Records the last requested action (Add, Edit or Delete) so the success and fail handlers
        /// can tell which reply they are handling.
        /// </summary>
        private SettingAction TriggerSettingAction;

        /// <summary>
        /// The trigger being worked on. Save writes the picker, seek bar and day grid values into
        /// it just before sending it to the group.
        /// </summary>
        private Trigger mCurrentTrigger;

        private ConnectionChecker mConnectionChecker;

        private SeekBar mSeekBarSetting;
        private TextView mTextViewTitle;
        private ImageButton mDeleteImageButton;
        private ImageButton mImageButtonLeft, mImageButtonRight;
        private AlertDialog mConfirmDeleteDialog;
        private NumberPicker mHourPicker;
        private NumberPicker mMinutePicker;
        private ProgressDialog progressDialog;

        private GridView mDayPickerGrid;

        /// <summary>
        /// The group is looked up by the "group_name" extra, so that extra must name an existing
        /// group or the later calls on group fail. A "trigger_local_id" of -1 or no extra at all
        /// means adding a new trigger.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            group = Groups.GetGroupByName(Intent.GetStringExtra("group_name"));
            
            if (Intent.GetIntExtra("trigger_local_id", -1) != -1)
            {
                TriggerSettingMode = SettingMode.Editing;
                // Builds the working trigger with the Trigger constructor from the group's stored
                // trigger that has the given ID.
                mCurrentTrigger = new Trigger(group.GetTriggerById(Intent.GetIntExtra("trigger_local_id", -1)));
            }
            else
            {
                TriggerSettingMode = SettingMode.Adding;

                mCurrentTrigger = new Trigger();
                // Only the hour and minute are used; the date part is a placeholder, since the
                // pickers read just Hour and Minute. A new trigger starts at 15:00 with target
                // state 33, enabled and with no days chosen.
                mCurrentTrigger.Time = new DateTime(1, 1, 1, 15, 0, 0);
                mCurrentTrigger.TargetState = 33;
                mCurrentTrigger.GroupName = group.Name;
                mCurrentTrigger.IsEnabled = true;
                // Takes the lowest slot ID that no trigger in the group uses yet.
                mCurrentTrigger.Id = DetermineTriggerIDOnDevice();
                mCurrentTrigger.Schedule = Schedule.NoDays;
            }

            SetContentView(Resource.Layout.TriggerSettingActivity);

            mImageButtonLeft = FindViewById<ImageButton>(Resource.Id.imagebutton_left);
            mImageButtonLeft.SetImageResource(Resource.Drawable.arrow_left_ico);

            mTextViewTitle = FindViewById<TextView>(Resource.Id.textview_title);
            if (TriggerSettingMode == SettingMode.Editing)
                mTextViewTitle.Text = GetString(Resource.String.timer_label);
            else
                mTextViewTitle.Text = GetString(Resource.String.add_new_timer);

            mImageButtonRight = FindViewById<ImageButton>(Resource.Id.imagebutton_right);
            mImageButtonRight.SetImageResource(Resource.Drawable.created_ico);

            mSeekBarSetting = FindViewById<SeekBar>(Resource.Id.blinds_seekbar);
            // The seek bar shows the target state. For a new trigger it starts at 33.
            mSeekBarSetting.Progress = mCurrentTrigger.TargetState;

            //Set default time to default trigger time
            mHourPicker = FindViewById<NumberPicker>(Resource.Id.date_picker_hours);
            mHourPicker.MinValue = 0;
            mHourPicker.MaxValue = 23;
            // The hour picker covers 0 to 23 and the minute picker 0 to 59. The formatter shows
            // both with two digits.
            mHourPicker.Value = mCurrentTrigger.Time.Hour;
            mHourPicker.SetFormatter(new NumberPickerFormatter());
            mHourPicker.GetChildAt(0).Focusable = false;

            mMinutePicker = FindViewById<NumberPicker>(Resource.Id.date_picker_minut);
            mMinutePicker.MinValue = 0;
            mMinutePicker.MaxValue = 59;
            mMinutePicker.Value = mCurrentTrigger.Time.Minute;
            mMinutePicker.SetFormatter(new NumberPickerFormatter());
            mMinutePicker.GetChildAt(0).Focusable = false;

            mDeleteImageButton = FindViewById<ImageButton>(Resource.Id.imagebutton_delete_timer);
            // The delete button is made visible first and hidden again in Adding mode, so it shows
            // only when an existing trigger is being edited.
            mDeleteImageButton.Visibility = ViewStates.Visible;
            mDeleteImageButton.SetImageResource(Resource.Drawable.delete_ico);

            if (TriggerSettingMode == SettingMode.Adding)
                mDeleteImageButton.Visibility = ViewStates.Gone;

            // Hides the divider lines of both pickers. This needs the pickers to be found first.
            RemoveDividerColor(mHourPicker);
            RemoveDividerColor(mMinutePicker);

            mConnectionChecker = new ConnectionChecker(this);

            mImageButtonLeft.Click += Back;
            mImageButtonRight.Click += SaveButtonClick;
            mDeleteImageButton.Click += ShowDeleteConfirmationDialog;

            mDayPickerGrid = FindViewById<GridView>(Resource.Id.grid_days);
            // The day grid's adapter holds the working schedule. Save reads it back from the
            // adapter, not from mCurrentTrigger.
            mDayPickerGrid.Adapter = new DayPickerAdapter(mCurrentTrigger.Schedule);
        }

        /// <summary>
        /// Resets the reconnect budget on each resume. It then checks connections, or asks for
        /// Bluetooth first if it is off.
        /// </summary>
        protected override void OnResume()
        {
            GAHelper.TrackScreenChange("TriggerSetting");
            base.OnResume();
            
            reconnectAttempts = 0;

            if (IsBluetoothEnabled())
                mConnectionChecker.CheckGroupConnections();
            else
                RequestEnableBluetooth();

            // Handlers are removed before they are added. Removing one that was never added does
            // nothing, so repeated resumes never attach a handler twice.
            group.ConnectionStateChanged -= OnConnectionStateChanged;
            group.TriggerSuccess -= OnTriggerSuccess;
            group.TriggerFail -= OnTriggerFail;
            
            group.ConnectionStateChanged += OnConnectionStateChanged;
            group.TriggerSuccess += OnTriggerSuccess;
            group.TriggerFail += OnTriggerFail;
        }

        /// <summary>
        /// Unsubscribing here means replies that arrive while the screen is paused are not handled
        /// by this activity.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            group.ConnectionStateChanged -= OnConnectionStateChanged;
            group.TriggerSuccess -= OnTriggerSuccess;
            group.TriggerFail -= OnTriggerFail;
        }

        /// <summary>
        /// Handles only the Bluetooth-enable request. If the user refuses, a toast is shown and the
        /// request is made again, so it keeps asking until Bluetooth is on.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Check if the request gets the proper request code
            if (requestCode == Constants.EnableBT)
            {
                // Clears the application-wide flag for a pending Bluetooth request, whatever the
                // outcome.
                RiseApplication.BTResolveInProgress = false;
                if (resultCode == Result.Ok) // Bluetooth adapter is enabled
                {
                    mConnectionChecker.CheckGroupConnections();
                }
                else
                {
                    Toast.MakeText(this, Resource.String.bluetooth_needed, ToastLength.Long).Show();
                    RequestEnableBluetooth();
                }
            }
        }

        /// <summary>
        /// Uses Java reflection to find the field named mSelectionDivider among those declared on
        /// the picker's runtime class and sets it to null. The loop stops after the first match. If
        /// no such field exists, nothing changes.
        /// </summary>
        private void RemoveDividerColor(NumberPicker timePicker)
        {
            Java.Lang.Reflect.Field[] pickerFields = timePicker.Class.GetDeclaredFields();
            foreach (Java.Lang.Reflect.Field field in pickerFields)
            {
                if (field.Name.Equals("mSelectionDivider"))
                {
                    field.Accessible = true;
                    field.Set(timePicker, null);
                    break;
                }
            }
        }

        /// <summary>
        /// Runs two checks in order: the trigger's own validity, then whether the group can accept
        /// it. Each failure shows its own toast and returns false, so only the first failing check
        /// is reported.
        /// </summary>
        private bool IsTriggerValid(Trigger trigger)
        {
            if (!trigger.IsValid())
            {
                Toast.MakeText(this, Resource.String.no_selected_for_timer, ToastLength.Long).Show();
                return false;
            }

            if (!group.CanAddTrigger(trigger))
            {
                Toast.MakeText(this, Resource.String.tigger_conflict_info, ToastLength.Long).Show();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Trigger IDs go from 1 to 8. Every ID already used in the group is removed, and the
        /// smallest one left is returned; for example, if IDs 1, 2 and 4 are used, it returns 3. If
        /// all eight are used, Min on the empty list throws InvalidOperationException.
        /// </summary>
        private int DetermineTriggerIDOnDevice()
        {
            List<int> triggerIds = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8 };
            foreach (Trigger trigger in group.Triggers)
            {
                triggerIds.Remove(trigger.Id);
            }

            return triggerIds.Min();
        }
        #region ActionHandlers

        private void Back(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// Decides by the connection states of the peripherals. If none is connected, an info
        /// dialog is shown and nothing is saved. If some are connected, the user is asked to
        /// continue, and Continue calls Save. If all are connected, Save runs at once. An empty
        /// peripheral list falls into the first case, because All returns true on it.
        /// </summary>
        private void SaveButtonClick(object sender, EventArgs e)
        {
            if (group.Peripherals.All(d => d.ConnectionState != ConnectionState.Connected))
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle(Resource.String.notConnectedGroup);
                builder.SetMessage(Resource.String.notConnectedGroupContent);
                builder.SetPositiveButton(Resource.String.ok, (a, b) =>
                {
                    return;
                });
                builder.SetCancelable(true);
                if (!IsFinishing)
                {
                    builder.Show();
                }
            }
            else if (group.Peripherals.Any(d => d.ConnectionState != ConnectionState.Connected))
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle(Resource.String.notAllConnectedGroup);
                builder.SetMessage(Resource.String.notAllConnectedGroupContent);

                builder.SetPositiveButton(Resource.String.@continue, (object _, DialogClickEventArgs ev) =>
                {
                    Save();
                });
                builder.SetNegativeButton(Resource.String.cancel, (a, b) =>
                {
                    return;
                });
                builder.SetCancelable(false);
                if (!IsFinishing)
                {
                    builder.Show();
                }
            }
            else
            {
                Save();
            }
        }

        /// <summary>
        /// Copies the UI values into the trigger and validates it. Then it sends an edit or an add
        /// request and shows the matching progress dialog; the success and fail handlers finish the
        /// flow.
        /// </summary>
        private async void Save()
        {
            // Date 1/1/1 again, with only the hour and minute taken from the pickers.
            mCurrentTrigger.Time = new DateTime(1, 1, 1, mHourPicker.Value, mMinutePicker.Value, 0);
            mCurrentTrigger.TargetState = mSeekBarSetting.Progress;
            mCurrentTrigger.Schedule = (mDayPickerGrid.Adapter as DayPickerAdapter).Schedule;

            if (IsTriggerValid(mCurrentTrigger))
            {
                if (TriggerSettingMode == SettingMode.Editing)
                {
                    TriggerSettingAction = SettingAction.Edit;
                    ShowProgressDialog(Resource.String.changing_countdown);
                    group.EditTrigger(mCurrentTrigger);
                }
                else
                {
                    TriggerSettingAction = SettingAction.Add;
                    ShowProgressDialog(Resource.String.syncing_countdowns);
                    group.AddTrigger(mCurrentTrigger);
                }
            }

            //Подстараховуємося, якщо ми не одержали відповідь від пристрою, щоб приложуха не краширнулась б при выхоле
            await Task.Delay(10000);
            if (progressDialog != null && progressDialog.IsShowing)
            {
                progressDialog.Dismiss();
                Finish();
            }
        }

        /// <summary>
        /// The dialog is stored so the Cancel handler can dismiss that exact instance.
        /// </summary>
        private void ShowDeleteConfirmationDialog(object sender, EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.deleting_countdown_title);
            builder.SetMessage(Resource.String.deleting_timer_confirm);
            builder.SetPositiveButton(Resource.String.ok, DeleteTriggerSetting);
            builder.SetNegativeButton(Resource.String.cancel, DismissDeleteConfirmationDialog);
            if (!IsFinishing)
            {
                mConfirmDeleteDialog = builder.Show();
            }
        }

        /// <summary>
        /// Marks the action as Delete before sending the request, so OnTriggerSuccess removes the
        /// trigger from the local lists when the reply arrives.
        /// </summary>
        private void DeleteTriggerSetting(object sender, DialogClickEventArgs e)
        {
            TriggerSettingAction = SettingAction.Delete;

            ShowProgressDialog(Resource.String.deleting_countdown);
            group.RemoveTrigger(mCurrentTrigger);
        }

        private void DismissDeleteConfirmationDialog(object sender, DialogClickEventArgs e)
        {
            if (mConfirmDeleteDialog != null && mConfirmDeleteDialog.IsShowing)
            {
                mConfirmDeleteDialog.Dismiss();
            }
        }

        /// <summary>
        /// Creates a new dialog on every call and replaces the field. It is indeterminate and
        /// cannot be closed by touching outside it. It is not shown if the activity is already
        /// finishing.
        /// </summary>
        private void ShowProgressDialog(int stringId)
        {
            progressDialog = new ProgressDialog(this);
            progressDialog.Indeterminate = true;
            progressDialog.SetMessage(Resources.GetString(stringId));
            progressDialog.SetCanceledOnTouchOutside(false);
            if (!IsFinishing)
            {
                progressDialog.Show();
            }
        }

        #endregion

        #region Group communication methods

        /// <summary>
        /// Counts reconnects since the last OnResume. OnGroupDisconnected allows up to three per
        /// device in the group; for example, a group of 2 gets at most 6 Connect calls.
        /// </summary>
        private int reconnectAttempts = 0;
        private void OnGroupDisconnected(object sender, EventArgs e)
        {
            // Each disconnect event uses one attempt, and Connect is started on the UI thread.
            if (reconnectAttempts < 3 * group.Count)
            {
                reconnectAttempts++;
                RunOnUiThread(() => { group.Connect(); });
            }
        }


        /// <summary>
        /// Request is compared with the command constant read as a hexadecimal string. Only a
        /// successful remove reply during a Delete action removes the trigger from the group list
        /// and from each peripheral's list that contains it. Any success then closes the dialog and
        /// finishes the activity.
        /// </summary>
        private void OnTriggerSuccess(object sender, TriggerEventArgs e)
        {
            if (e.Request == Convert.ToByte(Constants.CommandRemoveTrigger, 16) && TriggerSettingAction == SettingAction.Delete)
            {
                group.Triggers.Remove(mCurrentTrigger);
                foreach (Device device in group.Peripherals)
                {
                    if (device.Triggers.Contains(mCurrentTrigger))
                    {
                        device.Triggers.Remove(mCurrentTrigger);
                    }
                }
            }

            if (progressDialog != null && progressDialog.IsShowing)
            {
                progressDialog.Dismiss();
            }
            
            Finish();
        }

        /// <summary>
        /// If an add reply fails while the action is Edit, a remove request is sent for the
        /// trigger. In every case the dialog is dismissed and a short toast is shown, but the
        /// activity stays open so the user can try again.
        /// </summary>
        private void OnTriggerFail(object sender, TriggerEventArgs e)
        {
            if (e.Request == Convert.ToByte(Constants.CommandAddTrigger, 16) && TriggerSettingAction == SettingAction.Edit)
            {
                group.RemoveTrigger(mCurrentTrigger);
            }

            if (progressDialog != null && progressDialog.IsShowing)
            {
                progressDialog.Dismiss();
            }

            RunOnUiThread(() => Toast.MakeText(this, "Trigger failed", ToastLength.Short).Show());
        } 
        #endregion

        #region CustomActivity methods

        /// <summary>
        /// Overrides for CustomActivity. UpdateConnectionSnack passes GetCurrentGroup to
        /// CreateOrUpdateConnectingSnack.
        /// </summary>
        public override Group GetCurrentGroup()
        {
            return group;
        }

        public override View GetRootView()
        {
            return FindViewById(Resource.Id.frameLayout);
        }

        #endregion

        #region connection methods

        /// <summary>
        /// Only a disconnect leads to an action, through the reconnect logic. Every state change,
        /// whatever it is, then refreshes the connection snackbar.
        /// </summary>
        private void OnConnectionStateChanged(object sender, ConnectionEventArgs e)
        {
            switch (e.Device.ConnectionState)
            {
                case ConnectionState.Disconnected:
                    OnGroupDisconnected(sender, e);
                    break;
                case ConnectionState.Connecting:
                    break;
                case ConnectionState.Connected:
                    break;
                case ConnectionState.Disconnecting:
                    break;
                case ConnectionState.Reconnecting:
                    break;
                default:
                    break;
            }
            UpdateConnectionSnack();
        }

        /// <summary>
        /// Does nothing while the inherited snackbar is null. When fewer devices are connected than
        /// needed, it updates the snackbar and shows it if it is hidden; otherwise it hides it.
        /// Both branches run on the UI thread, because this is called from connection events.
        /// </summary>
        public void UpdateConnectionSnack()
        {
            if (snackbar != null)
            {
                if (group.ConnectedDevicesCount != group.NeedToBeConnectedCount)
                {
                    RunOnUiThread(() =>
                    {
                        CreateOrUpdateConnectingSnack(GetCurrentGroup());
                        if (!IsFinishing && !snackbar.IsShown)
                        {
                            snackbar.Show();
                        }
                    });
                }
                else
                {
                    RunOnUiThread(() => HideSnackbar());
                }
            }
        }
        #endregion

        /// <summary>
        /// Pads picker values to two digits; for example, 7 becomes "07".
        /// </summary>
        private class NumberPickerFormatter : Java.Lang.Object, NumberPicker.IFormatter
        {
            public string Format(int value)
            {
                return String.Format("{0:D2}", value);
            }
        }
    }

    /// <summary>
    /// Supplies the rows of a group's trigger list. Tapping a row opens TriggerSettingActivity for
    /// that trigger.
    /// </summary>
    public class TriggersAdapter : BaseAdapter<Trigger>
    {
        private float settingContainerHeight;

        readonly Group Group;
        TriggersActivity Context;
        View mSettingView;
        TextView mTimeTV;

        /// <summary>
        /// Merges the peripherals' triggers into the group list before sorting, so Count, the
        /// indexer and GetView all use the same merged, sorted list. The container height is read
        /// once here and used to scale every row.
        /// </summary>
        public TriggersAdapter(TriggersActivity context, Group group) : base()
        {
            Context = context;
            Group = group;
            AddTriggersToGroupsModelIfNeeded();
            Group.Triggers.Sort();
            settingContainerHeight = Context.Resources.GetDimension(Resource.Dimension.setting_container_height);
        }

        public override Trigger this[int index] => Group.Triggers[index];

        public override long GetItemId(int position) => position;

        public override int Count => Group.Triggers.Count;

        /// <summary>
        /// If all seven day flags are set, it returns the every_day string. Otherwise it adds the
        /// short name of each set day from Sunday to Saturday, with a space after every name except
        /// Saturday. For example, Mon|Wed gives monday_short, space, wednesday_short, space. No
        /// days gives an empty string.
        /// </summary>
        private string getDaysText(Schedule schedule)
        {
            var allSchedules = Schedule.Sun | Schedule.Mon | Schedule.Tue | Schedule.Wed | Schedule.Thu | Schedule.Fri | Schedule.Sat;
            var result = new StringBuilder();
            if ((schedule & allSchedules) == allSchedules)
                result.Append(Context.Resources.GetString(Resource.String.every_day));
            else
            {
                if (schedule.HasFlag(Schedule.Sun))
                {
                    result.Append(Context.Resources.GetString(Resource.String.sunday_short));
                    result.Append(" ");
                }
                if (schedule.HasFlag(Schedule.Mon))
                {
                    result.Append(Context.Resources.GetString(Resource.String.monday_short));
                    result.Append(" ");
                }
                if (schedule.HasFlag(Schedule.Tue))
                {
                    result.Append(Context.Resources.GetString(Resource.String.tuesday_short));
                    result.Append(" ");
                }
                if (schedule.HasFlag(Schedule.Wed))
                {
                    result.Append(Context.Resources.GetString(Resource.String.wednesday_short));
                    result.Append(" ");
                }
                if (schedule.HasFlag(Schedule.Thu))
                {
                    result.Append(Context.Resources.GetString(Resource.String.thursday_short));
                    result.Append(" ");
                }
                if (schedule.HasFlag(Schedule.Fri))
                {
                    result.Append(Context.Resources.GetString(Resource.String.friday_short));
                    result.Append(" ");
                }
                if (schedule.HasFlag(Schedule.Sat))
                {
                    result.Append(Context.Resources.GetString(Resource.String.saturday_short));
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// A new row is inflated on every call. Each row gets its own click handler, which captures
        /// its position and opens the editor for that trigger.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Trigger trigger = Group.Triggers[position];

            convertView = Context.LayoutInflater.Inflate(Resource.Layout.TriggerItemLayout, null);
            mTimeTV = convertView.FindViewById<TextView>(Resource.Id.time_text_view);
            mSettingView = convertView.FindViewById<View>(Resource.Id.setting_view);

            mTimeTV.Text = GetFormattedTime(trigger.Time);

            TextView days = convertView.FindViewById<TextView>(Resource.Id.days_text_view);
            days.Text = getDaysText(trigger.Schedule);

            var settingViewParams = mSettingView.LayoutParameters;
            // The height of the setting bar is proportional to the trigger's target state.
            settingViewParams.Height = CalculateSettingHeight(trigger.TargetState);
            
            convertView.Click += (a, b) => StartTriggerSettingActivity(Context, position);

            return convertView;
        }

        private float GetSettingContainerHeight()
        {
            return Context.Resources.GetDimension(Resource.Dimension.setting_container_height);
        }

        /// <summary>
        /// Treats settingPercentage as a percentage of the container height, cut to an int; for
        /// example, a height of 200 and 33 give (200 / 100) * 33 = 66.
        /// </summary>
        private int CalculateSettingHeight(int settingPercentage)
        {
            return (int)((settingContainerHeight / 100.0f) * settingPercentage);
        }

        /// <summary>
        /// Pads the hour and minute to two digits each; for example, 9:05 gives "09:05".
        /// </summary>
        private string GetFormattedTime(DateTime date)
        {
            string hour = date.Hour.ToString();
            string minute = date.Minute.ToString();

            if (date.Hour < 10)
                hour = "0" + hour;
            if (date.Minute < 10)
                minute = "0" + minute;

            return hour + ":" + minute;
        }

        /// <summary>
        /// Passes the two extras that TriggerSettingActivity.OnCreate reads. The trigger's ID, not
        /// the list position, selects Editing mode there.
        /// </summary>
        private void StartTriggerSettingActivity(TriggersActivity context, int position)
        {
            Intent intent = new Intent(context, typeof(TriggerSettingActivity));
            intent.PutExtra("group_name", Group.Name);
            intent.PutExtra("trigger_local_id", Group.Triggers[position].Id);
            context.StartActivity(intent);
        }

        /// <summary>
        /// Adds each peripheral trigger that the group list does not already contain, using
        /// Contains for the check, so triggers shared by several devices appear only once.
        /// </summary>
        private void AddTriggersToGroupsModelIfNeeded()
        {
            foreach (Device device in Group.Peripherals)
                foreach (Trigger t in device.Triggers)
                    if (!Group.Triggers.Contains(t))
                        Group.Triggers.Add(t);
        }
    }
}
