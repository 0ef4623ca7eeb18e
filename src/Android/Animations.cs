/*
 * Builds four frame-by-frame animations as static lists of drawable resource ids, all filled once
 * by the static constructor. Each list holds its frames in playback order, with frame 1 at index
 * 0, so a caller steps through an animation by index and knows it has finished when it reaches
 * Count. The lists carry only integer ids. Nothing here loads, decodes, times or plays an image,
 * so whoever reads a list must resolve each id against the app resources. The lists are public,
 * mutable fields shared by every caller. Adding, removing or reassigning an entry changes that
 * animation for all later users in the process.
 */
using System.Collections.Generic;

using Android;
using Android.Support.V4.Content.Res;

namespace CyviRo.Android
{
    /// <summary>
    /// A static holder: it has no instances and no per-view state, so two views playing the same
    /// animation read the same list object. Because nothing is copied, a caller that wants to
    /// reorder or trim frames for one view must copy the list first.
    /// </summary>
    public static class Animations
    {
		/// <summary>
		/// Not a resource id: asks ViewFadeOut to hide the view at once and fade it back in.
		/// </summary>
		public const int DEFAULT_NO_ANIM = -1;

		/// <summary>
		/// Frames of the activate-and-connect animation. The field is public and writable, so
		/// assigning another list or null here replaces it for every later reader. Only the static
		/// constructor fills it.
		/// </summary>
		public static List<int> ActivateAndConnect;
        /// <summary>
        /// Frames of the chain-attaching animation. It is shared and writable in the same way as
        /// the other lists.
        /// </summary>
        public static List<int> AttachChain;
        /// <summary>
        /// Frames of the wall-mounting animation. It is shared and writable in the same way as the
        /// other lists.
        /// </summary>
        public static List<int> MountToWall;
        /// <summary>
        /// Frames of the configuring animation, which is the shortest of the four.
        /// </summary>
        public static List<int> Configuring;

		/// <summary>
		/// Runs once, before the first access to any static member of the class. Because of that,
		/// callers never see these lists as null unless some code sets a field to null itself.
		/// Every entry is a generated resource id constant, so a frame missing from the drawables
		/// fails the build rather than failing at run time.
		/// </summary>
		static Animations() 
		{
            // 90 entries, from activate_connect_frame_1 through _90. Index i holds frame i + 1, so
            // the last valid index is 89. Inserting a frame in the middle means renumbering both
            // the drawables and this list, or the sequence plays out of order.
            ActivateAndConnect = new List<int> {
                Resource.Drawable.activate_connect_frame_1,
                Resource.Drawable.activate_connect_frame_2,
                Resource.Drawable.activate_connect_frame_3,
                Resource.Drawable.activate_connect_frame_4,
                Resource.Drawable.activate_connect_frame_5,
                Resource.Drawable.activate_connect_frame_6,
                Resource.Drawable.activate_connect_frame_7,
                Resource.Drawable.activate_connect_frame_8,
                Resource.Drawable.activate_connect_frame_9,
                Resource.Drawable.activate_connect_frame_10,
                Resource.Drawable.activate_connect_frame_11,
                Resource.Drawable.activate_connect_frame_12,
                Resource.Drawable.activate_connect_frame_13,
                Resource.Drawable.activate_connect_frame_14,
                Resource.Drawable.activate_connect_frame_15,
                Resource.Drawable.activate_connect_frame_16,
                Resource.Drawable.activate_connect_frame_17,
                Resource.Drawable.activate_connect_frame_18,
                Resource.Drawable.activate_connect_frame_19,
                Resource.Drawable.activate_connect_frame_20,
                Resource.Drawable.activate_connect_frame_21,
                Resource.Drawable.activate_connect_frame_22,
                Resource.Drawable.activate_connect_frame_23,
                Resource.Drawable.activate_connect_frame_24,
                Resource.Drawable.activate_connect_frame_25,
                Resource.Drawable.activate_connect_frame_26,
                Resource.Drawable.activate_connect_frame_27,
                Resource.Drawable.activate_connect_frame_28,
                Resource.Drawable.activate_connect_frame_29,
                Resource.Drawable.activate_connect_frame_30,
                Resource.Drawable.activate_connect_frame_31,
                Resource.Drawable.activate_connect_frame_32,
                Resource.Drawable.activate_connect_frame_33,
                Resource.Drawable.activate_connect_frame_34,
                Resource.Drawable.activate_connect_frame_35,
                Resource.Drawable.activate_connect_frame_36,
                Resource.Drawable.activate_connect_frame_37,
                Resource.Drawable.activate_connect_frame_38,
                Resource.Drawable.activate_connect_frame_39,
                Resource.Drawable.activate_connect_frame_40,
                Resource.Drawable.activate_connect_frame_41,
                Resource.Drawable.activate_connect_frame_42,
                Resource.Drawable.activate_connect_frame_43,
                Resource.Drawable.activate_connect_frame_44,
                Resource.Drawable.activate_connect_frame_45,
                Resource.Drawable.activate_connect_frame_46,
                Resource.Drawable.activate_connect_frame_47,
                Resource.Drawable.activate_connect_frame_48,
                Resource.Drawable.activate_connect_frame_49,
                Resource.Drawable.activate_connect_frame_50,
                Resource.Drawable.activate_connect_frame_51,
                Resource.Drawable.activate_connect_frame_52,
                Resource.Drawable.activate_connect_frame_53,
                Resource.Drawable.activate_connect_frame_54,
                Resource.Drawable.activate_connect_frame_55,
                Resource.Drawable.activate_connect_frame_56,
                Resource.Drawable.activate_connect_frame_57,
                Resource.Drawable.activate_connect_frame_58,
                Resource.Drawable.activate_connect_frame_59,
                Resource.Drawable.activate_connect_frame_60,
                Resource.Drawable.activate_connect_frame_61,
                Resource.Drawable.activate_connect_frame_62,
                Resource.Drawable.activate_connect_frame_63,
                Resource.Drawable.activate_connect_frame_64,
                Resource.Drawable.activate_connect_frame_65,
                Resource.Drawable.activate_connect_frame_66,
                Resource.Drawable.activate_connect_frame_67,
                Resource.Drawable.activate_connect_frame_68,
                Resource.Drawable.activate_connect_frame_69,
                Resource.Drawable.activate_connect_frame_70,
                Resource.Drawable.activate_connect_frame_71,
                Resource.Drawable.activate_connect_frame_72,
                Resource.Drawable.activate_connect_frame_73,
                Resource.Drawable.activate_connect_frame_74,
                Resource.Drawable.activate_connect_frame_75,
                Resource.Drawable.activate_connect_frame_76,
                Resource.Drawable.activate_connect_frame_77,
                Resource.Drawable.activate_connect_frame_78,
                Resource.Drawable.activate_connect_frame_79,
                Resource.Drawable.activate_connect_frame_80,
                Resource.Drawable.activate_connect_frame_81,
                Resource.Drawable.activate_connect_frame_82,
                Resource.Drawable.activate_connect_frame_83,
                Resource.Drawable.activate_connect_frame_84,
                Resource.Drawable.activate_connect_frame_85,
                Resource.Drawable.activate_connect_frame_86,
                Resource.Drawable.activate_connect_frame_87,
                Resource.Drawable.activate_connect_frame_88,
                Resource.Drawable.activate_connect_frame_89,
                Resource.Drawable.activate_connect_frame_90
            };

            // 61 entries, from attach_chain_frame_1 through _61. The comma after the last entry is
            // allowed in a C# collection initializer and adds no element, so Count stays 61.
            AttachChain = new List<int> {
                Resource.Drawable.attach_chain_frame_1,
                Resource.Drawable.attach_chain_frame_2,
                Resource.Drawable.attach_chain_frame_3,
                Resource.Drawable.attach_chain_frame_4,
                Resource.Drawable.attach_chain_frame_5,
                Resource.Drawable.attach_chain_frame_6,
                Resource.Drawable.attach_chain_frame_7,
                Resource.Drawable.attach_chain_frame_8,
                Resource.Drawable.attach_chain_frame_9,
                Resource.Drawable.attach_chain_frame_10,
                Resource.Drawable.attach_chain_frame_11,
                Resource.Drawable.attach_chain_frame_12,
                Resource.Drawable.attach_chain_frame_13,
                Resource.Drawable.attach_chain_frame_14,
                Resource.Drawable.attach_chain_frame_15,
                Resource.Drawable.attach_chain_frame_16,
                Resource.Drawable.attach_chain_frame_17,
                Resource.Drawable.attach_chain_frame_18,
                Resource.Drawable.attach_chain_frame_19,
                Resource.Drawable.attach_chain_frame_20,
                Resource.Drawable.attach_chain_frame_21,
                Resource.Drawable.attach_chain_frame_22,
                Resource.Drawable.attach_chain_frame_23,
                Resource.Drawable.attach_chain_frame_24,
                Resource.Drawable.attach_chain_frame_25,
                Resource.Drawable.attach_chain_frame_26,
                Resource.Drawable.attach_chain_frame_27,
                Resource.Drawable.attach_chain_frame_28,
                Resource.Drawable.attach_chain_frame_29,
                Resource.Drawable.attach_chain_frame_30,
                Resource.Drawable.attach_chain_frame_31,
                Resource.Drawable.attach_chain_frame_32,
                Resource.Drawable.attach_chain_frame_33,
                Resource.Drawable.attach_chain_frame_34,
                Resource.Drawable.attach_chain_frame_35,
                Resource.Drawable.attach_chain_frame_36,
                Resource.Drawable.attach_chain_frame_37,
                Resource.Drawable.attach_chain_frame_38,
                Resource.Drawable.attach_chain_frame_39,
                Resource.Drawable.attach_chain_frame_40,
                Resource.Drawable.attach_chain_frame_41,
                Resource.Drawable.attach_chain_frame_42,
                Resource.Drawable.attach_chain_frame_43,
                Resource.Drawable.attach_chain_frame_44,
                Resource.Drawable.attach_chain_frame_45,
                Resource.Drawable.attach_chain_frame_46,
                Resource.Drawable.attach_chain_frame_47,
                Resource.Drawable.attach_chain_frame_48,
                Resource.Drawable.attach_chain_frame_49,
                Resource.Drawable.attach_chain_frame_50,
                Resource.Drawable.attach_chain_frame_51,
                Resource.Drawable.attach_chain_frame_52,
                Resource.Drawable.attach_chain_frame_53,
                Resource.Drawable.attach_chain_frame_54,
                Resource.Drawable.attach_chain_frame_55,
                Resource.Drawable.attach_chain_frame_56,
                Resource.Drawable.attach_chain_frame_57,
                Resource.Drawable.attach_chain_frame_58,
                Resource.Drawable.attach_chain_frame_59,
                Resource.Drawable.attach_chain_frame_60,
                Resource.Drawable.attach_chain_frame_61,
            };

            // 73 entries, from bracket_mounting_wall_frame_1 through _73, so the last valid index
            // is 72. The list draws on the bracket_mounting_wall drawables, not on ones named
            // after the field.
            MountToWall = new List<int> {
                Resource.Drawable.bracket_mounting_wall_frame_1,
                Resource.Drawable.bracket_mounting_wall_frame_2,
                Resource.Drawable.bracket_mounting_wall_frame_3,
                Resource.Drawable.bracket_mounting_wall_frame_4,
                Resource.Drawable.bracket_mounting_wall_frame_5,
                Resource.Drawable.bracket_mounting_wall_frame_6,
                Resource.Drawable.bracket_mounting_wall_frame_7,
                Resource.Drawable.bracket_mounting_wall_frame_8,
                Resource.Drawable.bracket_mounting_wall_frame_9,
                Resource.Drawable.bracket_mounting_wall_frame_10,
                Resource.Drawable.bracket_mounting_wall_frame_11,
                Resource.Drawable.bracket_mounting_wall_frame_12,
                Resource.Drawable.bracket_mounting_wall_frame_13,
                Resource.Drawable.bracket_mounting_wall_frame_14,
                Resource.Drawable.bracket_mounting_wall_frame_15,
                Resource.Drawable.bracket_mounting_wall_frame_16,
                Resource.Drawable.bracket_mounting_wall_frame_17,
                Resource.Drawable.bracket_mounting_wall_frame_18,
                Resource.Drawable.bracket_mounting_wall_frame_19,
                Resource.Drawable.bracket_mounting_wall_frame_20,
                Resource.Drawable.bracket_mounting_wall_frame_21,
                Resource.Drawable.bracket_mounting_wall_frame_22,
                Resource.Drawable.bracket_mounting_wall_frame_23,
                Resource.Drawable.bracket_mounting_wall_frame_24,
                Resource.Drawable.bracket_mounting_wall_frame_25,
                Resource.Drawable.bracket_mounting_wall_frame_26,
                Resource.Drawable.bracket_mounting_wall_frame_27,
                Resource.Drawable.bracket_mounting_wall_frame_28,
                Resource.Drawable.bracket_mounting_wall_frame_29,
                Resource.Drawable.bracket_mounting_wall_frame_30,
                Resource.Drawable.bracket_mounting_wall_frame_31,
                Resource.Drawable.bracket_mounting_wall_frame_32,
                Resource.Drawable.bracket_mounting_wall_frame_33,
                Resource.Drawable.bracket_mounting_wall_frame_34,
                Resource.Drawable.bracket_mounting_wall_frame_35,
                Resource.Drawable.bracket_mounting_wall_frame_36,
                Resource.Drawable.bracket_mounting_wall_frame_37,
                Resource.Drawable.bracket_mounting_wall_frame_38,
                Resource.Drawable.bracket_mounting_wall_frame_39,
                Resource.Drawable.bracket_mounting_wall_frame_40,
                Resource.Drawable.bracket_mounting_wall_frame_41,
                Resource.Drawable.bracket_mounting_wall_frame_42,
                Resource.Drawable.bracket_mounting_wall_frame_43,
                Resource.Drawable.bracket_mounting_wall_frame_44,
                Resource.Drawable.bracket_mounting_wall_frame_45,
                Resource.Drawable.bracket_mounting_wall_frame_46,
                Resource.Drawable.bracket_mounting_wall_frame_47,
                Resource.Drawable.bracket_mounting_wall_frame_48,
                Resource.Drawable.bracket_mounting_wall_frame_49,
                Resource.Drawable.bracket_mounting_wall_frame_50,
                Resource.Drawable.bracket_mounting_wall_frame_51,
                Resource.Drawable.bracket_mounting_wall_frame_52,
                Resource.Drawable.bracket_mounting_wall_frame_53,
                Resource.Drawable.bracket_mounting_wall_frame_54,
                Resource.Drawable.bracket_mounting_wall_frame_55,
                Resource.Drawable.bracket_mounting_wall_frame_56,
                Resource.Drawable.bracket_mounting_wall_frame_57,
                Resource.Drawable.bracket_mounting_wall_frame_58,
                Resource.Drawable.bracket_mounting_wall_frame_59,
                Resource.Drawable.bracket_mounting_wall_frame_60,
                Resource.Drawable.bracket_mounting_wall_frame_61,
                Resource.Drawable.bracket_mounting_wall_frame_62,
                Resource.Drawable.bracket_mounting_wall_frame_63,
                Resource.Drawable.bracket_mounting_wall_frame_64,
                Resource.Drawable.bracket_mounting_wall_frame_65,
                Resource.Drawable.bracket_mounting_wall_frame_66,
                Resource.Drawable.bracket_mounting_wall_frame_67,
                Resource.Drawable.bracket_mounting_wall_frame_68,
                Resource.Drawable.bracket_mounting_wall_frame_69,
                Resource.Drawable.bracket_mounting_wall_frame_70,
                Resource.Drawable.bracket_mounting_wall_frame_71,
                Resource.Drawable.bracket_mounting_wall_frame_72,
                Resource.Drawable.bracket_mounting_wall_frame_73
            };

            // 15 entries, from configuring_frame_1 through _15, so the last valid index is 14.
            Configuring = new List<int> {
                Resource.Drawable.configuring_frame_1,
                Resource.Drawable.configuring_frame_2,
                Resource.Drawable.configuring_frame_3,
                Resource.Drawable.configuring_frame_4,
                Resource.Drawable.configuring_frame_5,
                Resource.Drawable.configuring_frame_6,
                Resource.Drawable.configuring_frame_7,
                Resource.Drawable.configuring_frame_8,
                Resource.Drawable.configuring_frame_9,
                Resource.Drawable.configuring_frame_10,
                Resource.Drawable.configuring_frame_11,
                Resource.Drawable.configuring_frame_12,
                Resource.Drawable.configuring_frame_13,
                Resource.Drawable.configuring_frame_14,
                Resource.Drawable.configuring_frame_15
            };
        }
    }
}
