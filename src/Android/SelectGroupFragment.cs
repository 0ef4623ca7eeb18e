using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;

namespace CyviRo.Android
{
    /// <summary>
    /// Wizard step where the user picks an existing group or enters a new one. Child 0 of the radio
    /// group is always the edit row (a LinearLayout holding a RadioButton and an EditText), and the
    /// group buttons follow it. Index-based state saving depends on that order.
    /// </summary>
    public class SelectGroupFragment : WizardContentFragment
    {
        private const string GROUP_ET_TEXT_KEY = "group_et_text_key";
        private const string SELECTED_RG_ITEM_KEY = "selected_rg_item_key";
        private const string EDIT_TEXT_VISIBLE_KEY = "edit_text_visible_key";

        /// <summary>
        /// Set once state has been restored, so that becoming visible does not override the
        /// restored selection with the default one.
        /// </summary>
        private bool secondPass = false;

        private EditText mEditRadioET;
        private RadioGroup mRadioGroup;
        private RadioButton mEditRadioRb;
        private LinearLayout mEditRadio;

        //Used to set default selected value correctly
        public override bool UserVisibleHint
        {
            get
            {
                return base.UserVisibleHint;
            }

            set
            {
                //get normal user visible hint
                base.UserVisibleHint = value;

                // On a fresh pass, showing the page selects a default group. After a restore, the
                // saved choice is kept instead.
                if (value && !secondPass)
                {
                    SelectDefaultGroup();
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //Stock Call
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            SetContentAsScrollView();

            // A non-null bundle means the view is being rebuilt, so the saved selection and edit
            // text are applied on top of the freshly built list.
            if (savedInstanceState != null)
            {
                secondPass = true;
                SetCorrectState(savedInstanceState);
            }

            return view;
        }

        public override void SetNavigationMode()
        {
            //We want to disable the done button if no groups are yet defined
            if (Groups.List.Count == 0)
            {
                ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_NO_NEXT);
            }
            else
            {
                ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_NEXT);
            }
        }

        public override void SetContent()
        {
            Header.Text = Resources.GetString(Resource.String.select_group_header);
            CenterButton.SetImageResource(Resource.Drawable.BlankGroupHourglass);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Handlers are attached in OnResume and removed in OnPause so they are never added
            // twice across resumes.
            CenterButton.Click += AddGroup;

            mEditRadioRb.Click += OnRadioButtonClick;
            mEditRadioET.Click += OnEditTextClick;
            mEditRadioET.AfterTextChanged += OnGroupNameChange;
            mEditRadioET.EditorAction += HandleEditorAction;
        }

        public override void OnPause()
        {
            base.OnPause();

            CenterButton.Click -= AddGroup;

            mEditRadioRb.Click -= OnRadioButtonClick;
            mEditRadioET.Click -= OnEditTextClick;
            mEditRadioET.AfterTextChanged -= OnGroupNameChange;
            mEditRadioET.EditorAction -= HandleEditorAction;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            //We only need to save the state of the edit view only if it is visible, or if it contains text
            if (mEditRadioET.Text.Length > 0)
            {
                outState.PutString(GROUP_ET_TEXT_KEY, mEditRadioET.Text);
            }

            //If the user has input a new group, then we save that as the selected item, otherwise if we have an item checked then we save that
            if (mEditRadioRb.Checked)
            {
                // Index 0 is the edit row's position in the radio group, and restoring treats 0 as
                // "the new-name field is selected".
                outState.PutInt(SELECTED_RG_ITEM_KEY, 0);
            }
            else
            {
                for (int i = 0; i < mRadioGroup.ChildCount; i++)
                {
                    View target = mRadioGroup.GetChildAt(i);
                    // Only plain RadioButtons are checked here; the edit row is a LinearLayout,
                    // and its button was handled above.
                    if (target.GetType() == typeof(RadioButton) && ((RadioButton)target).Checked)
                    {
                        outState.PutInt(SELECTED_RG_ITEM_KEY, i);
                        break;
                    }
                }
            }

            //Lastly, we detect if the edit text is visible or not
            if (mEditRadio.Visibility == ViewStates.Visible)
            {
                outState.PutBoolean(EDIT_TEXT_VISIBLE_KEY, true);
            }
            else
            {
                outState.PutBoolean(EDIT_TEXT_VISIBLE_KEY, false);
            }

            base.OnSaveInstanceState(outState);
        }

        private void SetCorrectState(Bundle savedInstanceState)
        {
            string enteredGroupName = "";
            int checkedIndex = -1;

            if (savedInstanceState != null)
            {
                if (savedInstanceState.ContainsKey(GROUP_ET_TEXT_KEY))
                {
                    enteredGroupName = savedInstanceState.GetString(GROUP_ET_TEXT_KEY);
                }

                if (savedInstanceState.ContainsKey(SELECTED_RG_ITEM_KEY))
                {
                    checkedIndex = savedInstanceState.GetInt(SELECTED_RG_ITEM_KEY);
                }

                // A missing key reads as false, so the edit row stays hidden.
                if (savedInstanceState.GetBoolean(EDIT_TEXT_VISIBLE_KEY))
                {
                    mEditRadio.Visibility = ViewStates.Visible;
                    CenterButton.SetImageResource(Resource.Drawable.DiamondPlus);
                    mEditRadioET.Text = enteredGroupName;

                    ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_NO_NEXT);
                }
            }

            if (checkedIndex > -1)
            {
                CheckRbAt(checkedIndex);
            }

            // Restoring onto the edit row also puts the focus back and reopens the keyboard.
            if (checkedIndex == 0)
            {
                mEditRadioET.RequestFocus();

                InputMethodManager inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputMethodManager.ShowSoftInput(mEditRadioET, ShowFlags.Implicit);
            }

            string selectedGroupName = GetSelectedGroupName();

            if (selectedGroupName.Length > 0)
            {
                // An unknown name makes the lookup throw; that case is treated as a new group that
                // is not yet saved.
                try
                {
                    UpdateSelectedGroupValue(Groups.GetGroupByName(selectedGroupName));
                }
                catch (System.Exception)
                {
                    //In this case this is a brand new name that is not included in the currently defined groups
                    Group newGroup = new Group
                    {
                        Name = selectedGroupName
                    };

                    UpdateSelectedGroupValue(newGroup);
                }
            }
        }

        /// <summary>
        /// The index must come from the current child order. Child 0 is the edit row's
        /// LinearLayout, whose own RadioButton is checked instead.
        /// </summary>
        private void CheckRbAt(int i)
        {
            //First, we uncheck any potential group, except the first, which is reserved for edit text input
            mRadioGroup.ClearCheck();

            View targetView = mRadioGroup.GetChildAt(i);

            if (targetView.GetType() == typeof(LinearLayout))
            {
                mEditRadioRb.Checked = true;
                return;
            }

            (targetView as RadioButton).Checked = true;
        }

        /// <summary>
        /// The first press reveals the edit row. Later presses validate the typed name and then
        /// store it.
        /// </summary>
        private void AddGroup(object sender, EventArgs e)
        {
            if (mEditRadio.Visibility == ViewStates.Gone)
            {
                mEditRadio.Visibility = ViewStates.Visible;
                mRadioGroup.ClearCheck();
                mEditRadioRb.Checked = true;
                CenterButton.SetImageResource(Resource.Drawable.DiamondPlus);
                mEditRadioET.RequestFocus();

                //We launch the keyboard when the user hits add
                InputMethodManager inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputMethodManager.ShowSoftInput(mEditRadioET, ShowFlags.Implicit);

                ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_NO_NEXT);
            }
            else
            {
                bool validGroupName = IsGroupNameValid(mEditRadioET.Text);

                if (validGroupName)
                {
                    CenterButton.SetImageResource(Resource.Drawable.BlankGroupHourglass);

                    Group newGroup = new Group
                    {
                        Name = mEditRadioET.Text
                    };

                    //Save the new group to the db and add it to the Groups list
                    RiseDB.AddGroupToDbIfNotPresent(newGroup);
                    Groups.Add(newGroup);

                    // Rebuilding the list puts the newest group first, right after the edit row at
                    // index 0, so index 1 is the group just added.
                    UpdateSelectedGroupValue(Groups.GetGroupByName(mEditRadioET.Text));

                    //Reset the content, since there has been an addition
                    SetContentAsScrollView();
                    // The edit row was made anew, so the handlers OnResume attached go on its views.
                    mEditRadioRb.Click += OnRadioButtonClick;
                    mEditRadioET.Click += OnEditTextClick;
                    mEditRadioET.AfterTextChanged += OnGroupNameChange;
                    mEditRadioET.EditorAction += HandleEditorAction;

                    ((RadioButton)mRadioGroup.GetChildAt(1)).Checked = true;

                    ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_NEXT);
                }
            }
        }

        private void OnRadioButtonClick(object sender, EventArgs e)
        {
            //First turn off all radio buttons
            mRadioGroup.ClearCheck();

            //Set the value to this group
            if (mEditRadioET.Text.Length == 0)
            {
                UpdateSelectedGroupValue(Groups.GetGroupByName(mEditRadioET.Text));

                //We do this here so when the user selects the edit box first and then moves to one of the group options the button state is correctly updated
                ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_NO_NEXT);
            }
            else
            {
                // A typed name not among the groups throws on lookup and is held as a new, unsaved
                // group.
                try
                {
                    UpdateSelectedGroupValue(Groups.GetGroupByName(mEditRadioET.Text));
                }
                catch (System.Exception)
                {
                    Group newGroup = new Group
                    {
                        Name = mEditRadioET.Text
                    };

                    UpdateSelectedGroupValue(newGroup);
                }
            }
        }

        private void OnEditTextClick(object sender, EventArgs e)
        {
            //First turn off all radio buttons
            mRadioGroup.ClearCheck();
            mEditRadioRb.Checked = true;

            if (mEditRadioET.Text.Length > 0)
            {
                try
                {
                    UpdateSelectedGroupValue(Groups.GetGroupByName(mEditRadioET.Text));
                }
                catch (System.Exception)
                {
                    Group newGroup = new Group
                    {
                        Name = mEditRadioET.Text
                    };

                    UpdateSelectedGroupValue(newGroup);
                }
            }

            //We do this here so when the user selects the edit box first and then moves to one of the group options the button state is correctly updated
            if (mEditRadioET.Text.Length == 0)
            {
                ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_NO_NEXT);
            }
        }

        private void OnGroupNameChange(object sender, global::Android.Text.AfterTextChangedEventArgs e)
        {
            // The length filter stops input at 13, so reaching exactly 13 means the limit has been
            // hit; the toast appears each time the text settles at that length.
            if (e.Editable.Length() == 13)
            {
                Toast.MakeText(Activity, "Group names are limited to 13 characters", ToastLength.Short).Show();
            }
        }

        private void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            mRadioGroup.ClearCheck();

            // Only Done is consumed, which closes the keyboard. Other actions fall through to the
            // default handling.
            e.Handled = false;
            if (e.ActionId == ImeAction.Done)
            {
                InputMethodManager inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(mEditRadioET.WindowToken, 0);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rules: 1 to 13 chars, no char above 127, and unique ignoring case. Each failure shows
        /// its own toast and returns false.
        /// </summary>
        private bool IsGroupNameValid(string groupName)
        {
            //Is the groupName empty?
            //Make sure length is within 13 charcter/bytes
            if (groupName.Length == 0 || groupName.Length > 13)
            {
                Toast.MakeText(Activity, Resource.String.toast_invalid_group_name, ToastLength.Long).Show();
                return false;
            }

            char[] groupNameCharaters = groupName.ToCharArray();

            //Ensure that the characters are within the ASCII character set, if not disallow it
            foreach (char c in groupNameCharaters)
            {
                // Values 0 to 127 pass.
                if (c > 127)
                {
                    Toast.MakeText(Activity, Resource.String.toast_nonascii_name, ToastLength.Long).Show();
                    return false;
                }
            }

            //Finally check to make sure the group name is unique
            foreach (Group g in Groups.List)
            {
                // Case-insensitive, so "Kitchen" clashes with "kitchen".
                if (g.Name.ToLower() == groupName.ToLower())
                {
                    Toast.MakeText(Activity, Resource.String.toast_unique_name, ToastLength.Long).Show();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the whole list from Groups. The old edit row and buttons are discarded, so the
        /// field references are reassigned here.
        /// </summary>
        private void SetContentAsScrollView()
        {
            Content.RemoveAllViews();

            //The linear layout will server as the content, which is then added to the fragment content section
            FrameLayout.LayoutParams LinearParams = GetBasicFLContentParams();
            LinearParams.Gravity = GravityFlags.Left;

            LinearLayout ll = new LinearLayout(Activity);
            ll.Orientation = Orientation.Vertical;

            ScrollView scrollView = new ScrollView(Activity)
            {
                ScrollbarFadingEnabled = false,
                LayoutParameters = LinearParams
            };

            scrollView.SetScrollContainer(false);

            mRadioGroup = new RadioGroup(Activity);

            RadioGroup.LayoutParams RgLayoutParams = new RadioGroup.LayoutParams(
                ViewGroup.LayoutParams.MatchParent,
                ViewGroup.LayoutParams.MatchParent);

            //With this later manipulation, out group text will show up nicely across the full width and left justified
            RgLayoutParams.Gravity = GravityFlags.Left;
            RgLayoutParams.LeftMargin = Resources.GetDimensionPixelSize(Resource.Dimension.group_box_side_margin);


            int buttonPadTopBottom = Resources.GetDimensionPixelSize(Resource.Dimension.group_box_button_spacing);
            int buttonPadLeft = Resources.GetDimensionPixelSize(Resource.Dimension.group_box_left_pad);
            int buttonPadRight = Resources.GetDimensionPixelSize(Resource.Dimension.group_box_right_pad);
            int fontSize = GetConvertedSpFromRes(Resource.Dimension.group_text_size);
            int groupListSidePadding = Resources.GetDimensionPixelSize(Resource.Dimension.group_box_list_item_padding);

            //Controls padding of the edit text view
            int editRadioTopPadding = Resources.GetDimensionPixelSize(Resource.Dimension.group_box_adding_pad);
            int editRadioBottomPadding = Resources.GetDimensionPixelSize(Resource.Dimension.group_box_adding_pad_bottom);

            //Add a special EditText radio button to hold
            mEditRadio = CreateEditTextRadioButton(RgLayoutParams);
            mEditRadio.SetPadding(0, editRadioTopPadding, 0, editRadioBottomPadding);

            mEditRadioRb = (RadioButton)mEditRadio.GetChildAt(0);
            mEditRadioET = (EditText)mEditRadio.GetChildAt(1);
            // The 13 here matches the limit in IsGroupNameValid and the toast in
            // OnGroupNameChange; change them together.
            mEditRadioET.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(13) });

            mRadioGroup.AddView(mEditRadio);

            //We want the default sort order of the list view to place the most recently defined group at the top, but the Groups list is altered based
            //on the current act, we simply reverse it to workaround this
            Groups.List.Reverse();
            foreach (Group g in Groups.List)
            {
                // The placeholder entry is never shown as a choice.
                if (!g.Name.Equals("No Groups Added"))
                {
                    RadioButton rb = new RadioButton(Activity);
                    // The edit row's button sits outside the RadioGroup's direct children, so it
                    // must be unchecked by hand when a group is chosen.
                    rb.Click += (a, b) => 
                    {
                        //If the user has the EditText box visible then the next button should be available, since we now
                        //have a group
                        if (((WizardActivity)Activity).CurrentNavCode != WizardActivity.MENU_NEXT)
                        {
                            ((WizardActivity)Activity).MenuChange(WizardActivity.MENU_NEXT);
                        }

                        InputMethodManager inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                        inputMethodManager.HideSoftInputFromWindow(mEditRadioET.WindowToken, 0);

                        if (mEditRadioRb.Checked)
                        {
                            mEditRadioRb.Checked = false;
                        }

                        UpdateSelectedGroupValue(Groups.GetGroupByName(rb.Text));
                    };

                    rb.LayoutParameters = RgLayoutParams;
                    rb.SetButtonDrawable(Resource.Drawable.DiamondButton);
                    rb.Text = g.Name;
                    rb.SetPadding(buttonPadLeft, buttonPadTopBottom, buttonPadRight, buttonPadTopBottom);
                    rb.TextSize = fontSize;

                    mRadioGroup.AddView(rb);
                }
            }

            Groups.List.Reverse();

            scrollView.AddView(mRadioGroup);
            Content.AddView(scrollView);
        }

        private LinearLayout CreateEditTextRadioButton(RadioGroup.LayoutParams radioParams)
        {
            LinearLayout ll = new LinearLayout(Activity);
            ll.Orientation = Orientation.Horizontal;
            ll.LayoutParameters = radioParams;

            RadioButton rb = new RadioButton(Activity);
            LinearLayout.LayoutParams rbLayout = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.WrapContent,
                ViewGroup.LayoutParams.MatchParent);
            rbLayout.Gravity = GravityFlags.Left;
            rb.LayoutParameters = rbLayout;
            rb.SetButtonDrawable(Resource.Drawable.DiamondButton);

            EditText et = new EditText(Activity);
            LinearLayout.LayoutParams etLayout = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent,
                ViewGroup.LayoutParams.MatchParent);

            //Not sure how radio group ignore LinearLayoutMargins, so we need to apply our own for the edit text view
            etLayout.LeftMargin = 35;
            etLayout.RightMargin = 100;

            et.LayoutParameters = etLayout;
            et.InputType = InputTypes.TextFlagCapSentences;

            ll.AddView(rb);
            ll.AddView(et);

            // Hidden until the add button is first pressed.
            ll.Visibility = ViewStates.Gone;

            return ll;
        }

        /// <summary>
        /// Divides pixels by density to give a value for TextSize. For example, 48px at density 3.0
        /// gives 16.
        /// </summary>
        private int GetConvertedSpFromRes(int res)
        {
            return (int)(Resources.GetDimension(res) / Resources.DisplayMetrics.Density);
        }

        private void UpdateSelectedGroupValue(Group selectedGroup)
        {
            ((WizardActivity)Activity).SelectedGroup = selectedGroup;
        }

        /// <summary>
        /// Checks each group button in turn; the last one wins, so after the reverse the oldest
        /// group ends up selected. If there are no groups, nothing changes.
        /// </summary>
        private void SelectDefaultGroup()
        {
            for (int i = 0; i < mRadioGroup.ChildCount; i++)
            {
                if (mRadioGroup.GetChildAt(i).GetType() == typeof(RadioButton))
                {
                    (mRadioGroup.GetChildAt(i) as RadioButton).Checked = true;
                    UpdateSelectedGroupValue(Groups.GetGroupByName((mRadioGroup.GetChildAt(i) as RadioButton).Text));
                }
            }
        }

        /// <summary>
        /// Returns an empty string when nothing is checked. The edit row yields its typed text,
        /// even when it is empty.
        /// </summary>
        private string GetSelectedGroupName()
        {
            string name = "";

            for (int i = 0; i < mRadioGroup.ChildCount; i++)
            {
                View target = mRadioGroup.GetChildAt(i);

                if (target.GetType() == typeof(LinearLayout))
                {
                    RadioButton rb = (RadioButton)((target as LinearLayout).GetChildAt(0));
                    if (rb.Checked)
                    {
                        name = mEditRadioET.Text;
                        break;
                    }
                }
                else
                {
                    RadioButton rb = (RadioButton)target;
                    if (rb.Checked)
                    {
                        name = rb.Text;
                        break;
                    }
                }
            }

            return name;
        }
    }
}
