/*
 * Declares the managed entry points of the native WindmillCore library through P/Invoke, plus the
 * struct it fills with widget hierarchy entries. Each method forwards straight to the native
 * export of the same name. Strings use the default ANSI marshalling, and bool parameters and
 * returns travel as 4-byte Win32 BOOL values.
 */
using System;
using System.Runtime.InteropServices;

namespace WindmillEngine {
	/// <summary>
	/// Sequential layout keeps the field order for the native side, which writes two fixed
	/// 64-character buffers per entry.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct HierarchyInfo {
		/// <summary>
		/// An inline buffer of 64 characters holds at most 63 plus the terminator. Longer names are
		/// cut off when copied.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string name;
		/// <summary>
		/// After gui_AttachWidget("panel", "ok") the tests expect the entry for ok to hold "panel"
		/// here.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string father;
	}

	static class WindmillCore {
		/// <summary>
		/// The runtime resolves this bare name to the platform's library file, adding the
		/// extension.
		/// </summary>
		const string DLL = "WindmillCore";

		[DllImport(DLL)] public static extern void IniEngine(string winName, int width, int height, bool fullscreen, int color);
		/// <summary>
		/// The delegate is turned into a native function pointer. It must stay referenced in
		/// managed code for as long as native code may call it, or the garbage collector can
		/// reclaim it.
		/// </summary>
		[DllImport(DLL)] public static extern void RunEngine(pEvent pGame);
		[DllImport(DLL)] public static extern void WindowIni(string winName, int width, int height, bool resiz, bool fullscreen, int icoID, string cursorName);
		[DllImport(DLL)] public static extern void SetMyCursor(string resName);
		/// <summary>
		/// The window handle travels as a 32-bit int.
		/// </summary>
		[DllImport(DLL)] public static extern void GraphicsIni(int hWnd, bool fullscreen, int color);
		[DllImport(DLL)] public static extern void Work();
		[DllImport(DLL)] public static extern bool Resizing(int width, int height);
		/// <summary>
		/// Returns a raw native pointer. Its lifetime and layout are defined by the native side.
		/// </summary>
		[DllImport(DLL)] public static extern IntPtr GetWPFImage(int width, int height);
		[DllImport(DLL)] public static extern void ResourceIni();
		[DllImport(DLL)] public static extern void LoadRes(string resName, bool find);
		[DllImport(DLL)] public static extern void DeleteRes(string resName);
		[DllImport(DLL)] public static extern void SceneManagerIni(int Layer);
		[DllImport(DLL)] public static extern void SetViewport(int x, int y);
		[DllImport(DLL)] public static extern void DrawSprite(string fileName, int x, int y, int layer, float rotate, float scale, int Color);
		[DllImport(DLL)] public static extern void DrawSpriteF(string fileName, int x, int y, int left, int top, int right, int bottom, int layer, float r, float scale, int color);
		[DllImport(DLL)] public static extern int CreateAnimation(string fileName, int totalFrame, int speed, int FrameWidth, int FrameWPSize, int FrameHPSize, int layer);
		/// <summary>
		/// The int array is passed as a pointer to its first element. The native side reads it in
		/// place and gets no length beyond the other arguments.
		/// </summary>
		[DllImport(DLL)] public static extern int CreateAnimationEx(string fileName, int[] AnimDesk, int AnimNum, int speed, int FrameWidth, int FrameWPSize, int FrameHPSize, int layer);
		[DllImport(DLL)] public static extern bool DrawSpriteA(int animID, int x, int y, int layer, float r, float scale, int Color);
		[DllImport(DLL)] public static extern void SetAnimation(int animID, int AnimNum);
		[DllImport(DLL)] public static extern void ResetAnimation(int animID);
		[DllImport(DLL)] public static extern void DeleteAnimation(int animID);
		[DllImport(DLL)] public static extern void UpdateAnimation(int animID, int timeDelta, bool update);
		[DllImport(DLL)] public static extern void SetAnimationSpeed(int animID, int speed);
		[DllImport(DLL)] public static extern void DrawLine(int x1, int y1, int x2, int y2, float width, int layer, int color);
		[DllImport(DLL)] public static extern void TextIni(string fontName, string fontDesc, int fontSize);
		[DllImport(DLL)] public static extern void TextGen(string fontName, int fontSize, bool bold, bool italic);
		[DllImport(DLL)] public static extern void Print(string text, int x, int y, float size, int layer, int Color);
		[DllImport(DLL)] public static extern void PrintDigit(double digit, int count, int x, int y, float size, int layer, int Color);
		[DllImport(DLL)] public static extern void InputIni();
		[DllImport(DLL)] public static extern int KeysCheck();
		[DllImport(DLL)] public static extern bool KeyCheck(int key);
		[DllImport(DLL)] public static extern bool MouseLBPress();
		[DllImport(DLL)] public static extern bool MouseRBPress();
		[DllImport(DLL)] public static extern int MouseMoveX();
		[DllImport(DLL)] public static extern int MouseMoveY();
		[DllImport(DLL)] public static extern int GetMouseX();
		[DllImport(DLL)] public static extern int GetMouseY();
		[DllImport(DLL)] public static extern int GetWorldX();
		[DllImport(DLL)] public static extern int GetWorldY();
		[DllImport(DLL)] public static extern int RollingMouse();
		[DllImport(DLL)] public static extern void SoundEngineIni(int Gvard, bool EAX);
		[DllImport(DLL)] public static extern void SetSoundListener(int x, int y);
		[DllImport(DLL)] public static extern void SetSoundsVolume(float volume);
		[DllImport(DLL)] public static extern void SetSoundVolume(ulong ID, float volume);
		[DllImport(DLL)] public static extern void SoundPlay(string fileName, float volume, int x, int y, int distMin, int distMax);
		/// <summary>
		/// Unlike SoundPlay, returns a 64-bit ID. The per-sound calls below, such as SoundStop,
		/// SoundPause and SetSoundPos, take that ID.
		/// </summary>
		[DllImport(DLL)] public static extern ulong SoundPlayEx(string fileName, float volume, int x, int y, int distMin, int distMax, bool loop, int loopCount, int loopPeriod, bool random, int randPercent);
		[DllImport(DLL)] public static extern void SoundsStop();
		[DllImport(DLL)] public static extern void SoundStop(ulong ID);
		[DllImport(DLL)] public static extern void SoundsPause();
		[DllImport(DLL)] public static extern void SoundPause(ulong ID);
		[DllImport(DLL)] public static extern void SoundsRestore();
		[DllImport(DLL)] public static extern void SoundRestore(ulong ID);
		/// <summary>
		/// The tests expect false after pause or stop and true after restore.
		/// </summary>
		[DllImport(DLL)] public static extern bool GetSoundState(ulong ID);
		[DllImport(DLL)] public static extern bool SetSoundPos(ulong ID, int x, int y);
		[DllImport(DLL)] public static extern void DevelopHelp(bool fps, int resY, int logY);
		[DllImport(DLL)] public static extern void wmfLog(string text);
		[DllImport(DLL)] public static extern void GuiIni(string text, string keycode, bool edit);
		[DllImport(DLL)] public static extern void gui_Save(string text, string keycode);
		[DllImport(DLL)] public static extern int gui_GetHierarchySize();
		/// <summary>
		/// The caller allocates the array, for instance to the size gui_GetHierarchySize reports.
		/// [In, Out] is needed because the struct holds strings, so the marshaller copies the
		/// elements back only when Out is given.
		/// </summary>
		[DllImport(DLL)] public static extern void gui_GetHierarchyInfo([In, Out] HierarchyInfo[] wiArray);
		[DllImport(DLL)] public static extern bool gui_CreateWidget(int type, string name, string father, int posX, int posY, string text, string texture1, string texture2, string texture3);
		[DllImport(DLL)] public static extern bool gui_SetDigitVariable(string WidgetName, int wf, int value);
		[DllImport(DLL)] public static extern int gui_GetDigitVariable(string WidgetName, int wf);
		[DllImport(DLL)] public static extern bool gui_SetCharVariable(string WidgetName, int wf, string value);
		/// <summary>
		/// The marshaller copies the returned characters into a managed string and frees the native
		/// buffer with CoTaskMemFree. The native side must therefore allocate it that way.
		/// </summary>
		[DllImport(DLL)] public static extern string gui_GetCharVariable(string WidgetName, int wf, bool flag);
		[DllImport(DLL)] public static extern bool gui_DeleteWidget(string WidgetName, bool foolDel);
		/// <summary>
		/// As with RunEngine, the pEvent must stay referenced while it is registered, or the
		/// callback pointer can outlive the delegate.
		/// </summary>
		[DllImport(DLL)] public static extern void gui_RegEvent(string WidgetName, int e, pEvent pE);
		[DllImport(DLL)] public static extern void gui_RunEvent(string WidgetName, int e);
		[DllImport(DLL)] public static extern bool gui_AttachWidget(string destName, string sourceName);
	}
}
