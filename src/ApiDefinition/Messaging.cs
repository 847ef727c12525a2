/*
 * Declares typed P/Invoke entry points into the Objective-C runtime so managed code can send
 * messages to native objects with fixed argument and return types. Each declaration binds one of
 * four runtime functions: objc_msgSend, objc_msgSendSuper, or their _stret forms. The name of each
 * declaration spells the return type first, then the argument types. The same native symbol
 * appears under many signatures because the runtime function takes whatever the target method
 * takes, and the managed signature chosen at the call site decides how arguments are placed in
 * registers and on the stack. Each plain send has a Super twin with the same signature, and struct
 * returns also have _stret twins.
 */
using System;

using UIKit;

using System.Runtime.InteropServices;
using CoreGraphics;

namespace ApiDefinition
{
     /// <summary>
     /// Holds only extern declarations and one assembly field and keeps no state between calls, so
     /// callers pick the right overload for each selector themselves.
     /// </summary>
     static class Messaging {
		/// <summary>
		/// Path of the system Objective-C runtime library; every DllImport in this class loads its
		/// entry point from here.
		/// </summary>
		internal const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";
		/// <summary>
		/// Returns an object pointer for a selector that takes no arguments; receiver is the object
		/// and selector is a registered selector handle.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend (IntPtr receiever, IntPtr selector);
		/// <summary>
		/// The Super entry points send to the superclass implementation. Their first argument must
		/// point to an objc_super structure that holds the receiver and the class to start the
		/// lookup from, not to the object itself. This holds for every Super declaration below.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper (IntPtr receiever, IntPtr selector);


		/// <summary>
		/// Takes one pointer-sized argument, such as another native object handle, and returns an
		/// object pointer.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_IntPtr (IntPtr receiever, IntPtr selector, IntPtr arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_IntPtr (IntPtr receiever, IntPtr selector, IntPtr arg1);

		/// <summary>
		/// Takes the same argument as above but discards the result, which suits setter selectors.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1);




		/// <summary>
		/// nfloat is 32 bits in 32-bit processes and 64 bits in 64-bit ones, so it matches the
		/// native CGFloat on either.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nfloat nfloat_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nfloat nfloat_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1);




		/// <summary>
		/// Objective-C BOOL is one byte, while the default .NET bool marshaling is four bytes. The
		/// I1 attribute on this result, and on the bool argument further down, keeps the sizes
		/// matched.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[return: MarshalAs (UnmanagedType.I1)]
		public extern static bool bool_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[return: MarshalAs (UnmanagedType.I1)]
		public extern static bool bool_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_bool (IntPtr receiver, IntPtr selector, [MarshalAs (UnmanagedType.I1)]bool arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_bool (IntPtr receiver, IntPtr selector, [MarshalAs (UnmanagedType.I1)]bool arg1);


		/// <summary>
		/// Returns the struct directly in registers. Whether this form or the _stret form below is
		/// correct depends on the processor architecture and the struct size; calling the wrong one
		/// reads garbage or corrupts the stack.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static UIEdgeInsets UIEdgeInsets_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static UIEdgeInsets UIEdgeInsets_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// The _stret form writes the struct result through a hidden pointer, which the out
		/// parameter becomes, so that parameter comes first, before the receiver and selector.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public extern static void UIEdgeInsets_objc_msgSend_stret (out UIEdgeInsets retval, IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public extern static void UIEdgeInsets_objc_msgSendSuper_stret (out UIEdgeInsets retval, IntPtr receiver, IntPtr selector);


		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_UIEdgeInsets (IntPtr receiver, IntPtr selector, UIEdgeInsets arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_UIEdgeInsets (IntPtr receiver, IntPtr selector, UIEdgeInsets arg1);


		/// <summary>
		/// Same direct and _stret pairing as for UIEdgeInsets, here for a width and height pair.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGSize CGSize_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGSize CGSize_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public extern static void CGSize_objc_msgSend_stret (out CGSize retval, IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public extern static void CGSize_objc_msgSendSuper_stret (out CGSize retval, IntPtr receiver, IntPtr selector);


		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1);

		/// <summary>
		/// double and int map one to one onto their native counterparts, so they need no marshaling
		/// attributes.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static double Double_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static double Double_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_Double (IntPtr receiver, IntPtr selector, double arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_Double (IntPtr receiver, IntPtr selector, double arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static int int_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static int int_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_int (IntPtr receiver, IntPtr selector, int arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_int (IntPtr receiver, IntPtr selector, int arg1);

		/// <summary>
		/// CGRect gets the same direct and _stret pairs as the other structs.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGRect CGRect_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGRect CGRect_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public extern static void CGRect_objc_msgSend_stret (out CGRect retval, IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public extern static void CGRect_objc_msgSendSuper_stret (out CGRect retval, IntPtr receiver, IntPtr selector);


		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_CGRect (IntPtr receiver, IntPtr selector, CGRect arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_CGRect (IntPtr receiver, IntPtr selector, CGRect arg1);

		/// <summary>
		/// nuint matches NSUInteger in width in both 32-bit and 64-bit processes; the name says
		/// UIntPtr, but the declared type is nuint.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nuint UIntPtr_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nuint UIntPtr_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_UIntPtr (IntPtr receiver, IntPtr selector, nuint arg1);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_UIntPtr (IntPtr receiver, IntPtr selector, nuint arg1);



	    /// <summary>
	    /// CGPoint has the same direct and _stret pairs.
	    /// </summary>
	    [DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGPoint CGPoint_objc_msgSend (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGPoint CGPoint_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public extern static void CGPoint_objc_msgSend_stret (out CGPoint retval, IntPtr receiver, IntPtr selector);

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public extern static void CGPoint_objc_msgSendSuper_stret (out CGPoint retval, IntPtr receiver, IntPtr selector);

        /// <summary>
        /// Multi-argument sends: the order and types here must match the native selector's
        /// parameters exactly, since nothing checks them at run time. A mismatch passes values in
        /// the wrong registers.
        /// </summary>
        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSend")]
        public extern static void void_objc_msgSend_IntPtr_int_nfloat_IntPtr_CGRect(IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, nfloat arg3, IntPtr arg4, CGRect arg5);

        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSendSuper")]
        public extern static void void_objc_msgSendSuper_IntPtr_int_nfloat_IntPtr_CGRect(IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, nfloat arg3, IntPtr arg4, CGRect arg5);

        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSend")]
        public extern static void void_objc_msgSend_IntPtr_int_IntPtr_CGRect(IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, IntPtr arg3, CGRect arg4);

        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSendSuper")]
        public extern static void void_objc_msgSendSuper_IntPtr_int_IntPtr_CGRect(IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, IntPtr arg3, CGRect arg4);

        /// <summary>
        /// Same as the previous pair, with a trailing double argument.
        /// </summary>
        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSend")]
        public extern static void void_objc_msgSend_IntPtr_int_nfloat_IntPtr_CGRect_Double(IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, nfloat arg3, IntPtr arg4, CGRect arg5, double arg6);

        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSendSuper")]
        public extern static void void_objc_msgSendSuper_IntPtr_int_nfloat_IntPtr_CGRect_Double(IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, nfloat arg3, IntPtr arg4, CGRect arg5, double arg6);

        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSend")]
        public extern static void void_objc_msgSend_IntPtr_int_IntPtr_CGRect_Double(IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, IntPtr arg3, CGRect arg4, double arg5);

        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSendSuper")]
        public extern static void void_objc_msgSendSuper_IntPtr_int_IntPtr_CGRect_Double(IntPtr receiver, IntPtr selector, IntPtr arg1, int arg2, IntPtr arg3, CGRect arg4, double arg5);

        /// <summary>
        /// No arguments and no result, for action-style selectors.
        /// </summary>
        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSend")]
        public static extern void void_objc_msgSend(IntPtr receiver, IntPtr selector);

        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSendSuper")]
        public static extern void void_objc_msgSendSuper(IntPtr receiver, IntPtr selector);

        // void void_objc_msgSend_IntPtr_IntPtr_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);
        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSend")]
        public static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);

        // void void_objc_msgSendSuper_IntPtr_IntPtr_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);
        [DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSendSuper")]
        public static extern void void_objc_msgSendSuper_IntPtr_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3);

        /// <summary>
        /// The assembly that contains this class, read once when the type is initialized.
        /// </summary>
        internal static System.Reflection.Assembly this_assembly = typeof(Messaging).Assembly;
	}
}
