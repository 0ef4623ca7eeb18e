using AToast = Android.Widget.Toast;
using AnView = Android.Views.View;

namespace CyviRo.Android
{
	internal enum SettingMode { Adding, Editing }
	internal enum SettingAction { Add, Edit, Delete }
}
