/*
 * Internal enums: adding or editing mode, and add, edit, delete actions.
 */
namespace CyviRo.Android
{
	internal enum SettingMode { Adding, Editing }
	internal enum SettingAction { Add, Edit, Delete }
}
