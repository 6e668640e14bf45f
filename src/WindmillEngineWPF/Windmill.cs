/*
 * Exposes the engine as an instance API whose methods pass their arguments straight to the static
 * WindmillCore, covering window, graphics, resources, sprites, animation, text, input, sound,
 * diagnostics and GUI widgets. Only Work and GetWPFSource keep state: after GetWPFSource has
 * produced a D3DImage and a surface pointer, Work renders each frame into that image under its
 * lock instead of calling the core directly. COLOR packs channels into the int colors the drawing
 * methods take, and the two enums supply integer codes for widget fields and events.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace WindmillEngine {
	/// <summary>
	/// Shared callback type, used both for the per-frame game routine given to RunEngine and for
	/// widget handlers registered with gui_RegEvent.
	/// </summary>
	public delegate void pEvent();

	public class Windmill {
		/// <summary>
		/// Stays false until GetWPFSource is first called, and it selects which path Work takes.
		/// </summary>
		bool wpf;
		/// <summary>
		/// Surface pointer returned by the core for the current WPF image size; Work skips
		/// rendering while it is IntPtr.Zero.
		/// </summary>
		IntPtr pSurface;
		/// <summary>
		/// Created once, on the first GetWPFSource call; later calls reuse the same image.
		/// </summary>
		D3DImage d3dimg;

		public Windmill() { }

		/// <summary>
		/// Each channel is masked to its low 8 bits and placed as ARGB, so COLOR(255, 255, 0, 0)
		/// gives 0xFFFF0000 and r = 256 becomes 0. With alpha of 128 or more the top bit is set, so
		/// the int is negative, e.g. -65536 here.
		/// </summary>
		public int COLOR(int a, int r, int g, int b) {
			return ((a & 255) << 24) | ((r & 255) << 16) | ((g & 255) << 8) | (b & 255);
		}

		public void IniEngine(string winName, int width, int height, bool fullscreen, int color) {
			WindmillCore.IniEngine(winName, width, height, fullscreen, color);
		}
		public void RunEngine(pEvent pGame) {
			WindmillCore.RunEngine(pGame);
		}
		public void WindowIni(string winName, int width, int height, bool resiz, bool fullscreen, int icoID, string cursorName) {
			WindmillCore.WindowIni(winName, width, height, resiz, fullscreen, icoID, cursorName);
		}
		public void SetMyCursor(string resName) {
			WindmillCore.SetMyCursor(resName);
		}
		public void GraphicsIni(int hWnd, bool fullscreen, int color) {
			WindmillCore.GraphicsIni(hWnd, fullscreen, color);
		}
		/// <summary>
		/// In WPF mode the frame is rendered only when WPF reports the front buffer available and a
		/// surface exists; otherwise the frame is silently skipped.
		/// </summary>
		public void Work() {
			if(wpf) {
				if(d3dimg.IsFrontBufferAvailable && pSurface != IntPtr.Zero) {
					// D3DImage requires Lock before SetBackBuffer and AddDirtyRect; the core draws
					// while the image is locked so WPF does not read a half-drawn surface.
					d3dimg.Lock();
					// The back buffer is set again every frame, so a new pSurface from a later
					// GetWPFSource call takes effect on the next Work.
					d3dimg.SetBackBuffer(D3DResourceType.IDirect3DSurface9, pSurface);
					WindmillCore.Work();
					// Marking the whole image dirty makes WPF recomposite every pixel rather than
					// only a changed region.
					d3dimg.AddDirtyRect(new Int32Rect(0, 0, d3dimg.PixelWidth, d3dimg.PixelHeight));
					d3dimg.Unlock();
				}
			} else { 
				WindmillCore.Work();
			}
		}
		public bool Resizing(int width, int height) {
			return WindmillCore.Resizing(width, height);
		}
		/// <summary>
		/// Call before Work when hosting inside WPF, and again with new dimensions to get a surface
		/// of that size; the returned D3DImage is the same object each time.
		/// </summary>
		public D3DImage GetWPFSource(int width, int height) {
			if(!wpf) {
				d3dimg = new D3DImage();
			}
			pSurface = WindmillCore.GetWPFImage(width, height);
			wpf = true;
			return d3dimg;
		}
		public void ResourceIni() {
			WindmillCore.ResourceIni();
		}
		public void LoadRes(string resName, bool find) {
			WindmillCore.LoadRes(resName, find);
		}
		public void DeleteRes(string resName) {
			WindmillCore.DeleteRes(resName);
		}
		public void SceneManagerIni(int Layer) {
			WindmillCore.SceneManagerIni(Layer);
		}
		public void SetViewport(int x, int y) {
			WindmillCore.SetViewport(x, y);
		}
		public void DrawSprite(string fileName, int x, int y, int layer, float rotate, float scale, int Color) {
			WindmillCore.DrawSprite(fileName, x, y, layer, rotate, scale, Color);
		}
		public void DrawSpriteF(string fileName, int x, int y, int left, int top, int right, int bottom, int layer, float r, float scale, int color) {
			WindmillCore.DrawSpriteF(fileName, x, y, left, top, right, bottom, layer, r, scale, color);
		}
		public int CreateAnimation(string fileName, int totalFrame, int speed, int FrameWidth, int FrameWPSize, int FrameHPSize, int layer) {
			return WindmillCore.CreateAnimation(fileName, totalFrame, speed, FrameWidth, FrameWPSize, FrameHPSize, layer);
		}
		public int CreateAnimationEx(string fileName, int[] AnimDesk, int AnimNum, int speed, int FrameWidth, int FrameWPSize, int FrameHPSize, int layer) {
			return WindmillCore.CreateAnimationEx(fileName, AnimDesk, AnimNum, speed, FrameWidth, FrameWPSize, FrameHPSize, layer);
		}

		public bool DrawSpriteA(int animID, int x, int y, int layer, float r, float scale, int Color) {
			return WindmillCore.DrawSpriteA(animID, x, y, layer, r, scale, Color);
		}
		public void SetAnimation(int animID, int AnimNum) {
			WindmillCore.SetAnimation(animID, AnimNum);
		}
		public void ResetAnimation(int animID) {
			WindmillCore.ResetAnimation(animID);
		}
		public void DeleteAnimation(int animID) {
			WindmillCore.DeleteAnimation(animID);
		}

		public void UpdateAnimation(int animID, int timeDelta, bool update) {
			WindmillCore.UpdateAnimation(animID, timeDelta, update);
		}
		public void SetAnimationSpeed(int animID, int speed) {
			WindmillCore.SetAnimationSpeed(animID, speed);
		}
		public void DrawLine(int x1, int y1, int x2, int y2, float width, int layer, int color) {
			WindmillCore.DrawLine(x1, y1, x2, y2, width, layer, color);
		}
		public void TextIni(string fontName, string fontDesc, int fontSize) {
			WindmillCore.TextIni(fontName, fontDesc, fontSize);
		}
		public void TextGen(string fontName, int fontSize, bool bold, bool italic) {
			WindmillCore.TextGen(fontName, fontSize, bold, italic);
		}
		public void Print(string text, int x, int y, float size, int layer, int Color) {
			WindmillCore.Print(text, x, y, size, layer, Color);
		}
		public void PrintDigit(double digit, int count, int x, int y, float size, int layer, int Color) {
			WindmillCore.PrintDigit(digit, count, x, y, size, layer, Color);
		}

		public void InputIni() {
			WindmillCore.InputIni();
		}
		public int KeysCheck() {
			return WindmillCore.KeysCheck();
		}
		public bool KeyCheck(int key) {
			return WindmillCore.KeyCheck(key);
		}
		public bool MouseLBPress() {
			return WindmillCore.MouseLBPress();
		}
		public bool MouseRBPress() {
			return WindmillCore.MouseRBPress();
		}
		public int MouseMoveX() {
			return WindmillCore.MouseMoveX();
		}
		public int MouseMoveY() {
			return WindmillCore.MouseMoveY();
		}
		public int GetMouseX() {
			return WindmillCore.GetMouseX();
		}
		public int GetMouseY() {
			return WindmillCore.GetMouseY();
		}
		public int GetWorldX() {
			return WindmillCore.GetWorldX();
		}
		public int GetWorldY() {
			return WindmillCore.GetWorldY();
		}
		public int RollingMouse() {
			return WindmillCore.RollingMouse();
		}

		public void SoundEngineIni(int Gvard, bool EAX) {
			WindmillCore.SoundEngineIni(Gvard, EAX);
		}

		public void SetSoundListener(int x, int y) {
			WindmillCore.SetSoundListener(x, y);
		}
		public void SetSoundsVolume(float volume) {
			WindmillCore.SetSoundsVolume(volume);
		}
		public void SetSoundVolume(ulong ID, float volume) {
			WindmillCore.SetSoundVolume(ID, volume);
		}
		public void SoundPlay(string fileName, float volume, int x, int y, int distMin, int distMax) {
			WindmillCore.SoundPlay(fileName, volume, x, y, distMin, distMax);
		}

		/// <summary>
		/// Unlike SoundPlay, returns a ulong ID, the same type taken by the per-ID methods
		/// SetSoundVolume, SoundStop, SoundPause, SoundRestore, GetSoundState and SetSoundPos.
		/// </summary>
		public ulong SoundPlayEx(string fileName, float volume, int x, int y, int distMin, int distMax,
								bool loop, int loopCount, int loopPeriod, bool random, int randPercent) {
			return WindmillCore.SoundPlayEx(fileName, volume, x, y, distMin, distMax,
				   loop, loopCount, loopPeriod, random, randPercent);
		}

		public void SoundsStop() {
			WindmillCore.SoundsStop();
		}
		public void SoundStop(ulong ID) {
			WindmillCore.SoundStop(ID);
		}

		public void SoundsPause() {
			WindmillCore.SoundsPause();
		}
		public void SoundPause(ulong ID) {
			WindmillCore.SoundPause(ID);
		}
		public void SoundsRestore() {
			WindmillCore.SoundsRestore();
		}
		public void SoundRestore(ulong ID) {
			WindmillCore.SoundRestore(ID);
		}

		public bool GetSoundState(ulong ID) {
			return WindmillCore.GetSoundState(ID);
		}
		public bool SetSoundPos(ulong ID, int x, int y) {
			return WindmillCore.SetSoundPos(ID, x, y);
		}

		public void DevelopHelp(bool fps, int resY, int logY) {
			WindmillCore.DevelopHelp(fps, resY, logY);
		}
		public void wmfLog(string text) {
			WindmillCore.wmfLog(text);
		}

		public void GuiIni(string text, string keycode, bool edit) {
			WindmillCore.GuiIni(text, keycode, edit);
		}
		public void gui_Save(string text, string keycode) {
			WindmillCore.gui_Save(text, keycode);
		}
		public int gui_GetHierarchySize() {
			return WindmillCore.gui_GetHierarchySize();
		}
		/// <summary>
		/// Fills a caller-allocated array; the array should be sized from gui_GetHierarchySize.
		/// </summary>
		public void gui_GetHierarchyInfo(HierarchyInfo[] wiArray) {
			WindmillCore.gui_GetHierarchyInfo(wiArray);
		}
		/// <summary>
		/// Asks the core for the count first, then allocates and fills an array of exactly that
		/// size. Returns null, not an empty array, when the hierarchy has no entries, so callers
		/// must check for null.
		/// </summary>
		public HierarchyInfo[] gui_GetHierarchyInfo() {
			int size = gui_GetHierarchySize();
			if(size == 0) {
				return null;
			} else {
				HierarchyInfo[] hi = new HierarchyInfo[size];
				gui_GetHierarchyInfo(hi);
				return hi;
			}
		}
		public bool gui_CreateWidget(int type, string name, string father, int posX, int posY,
									 string text, string texture1, string texture2, string texture3) {
			return WindmillCore.gui_CreateWidget(type, name, father, posX, posY,
												 text, texture1, texture2, texture3);
		}
		public bool gui_SetDigitVariable(string WidgetName, int wf, int value) {
			return WindmillCore.gui_SetDigitVariable(WidgetName, wf, value);
		}
		public int gui_GetDigitVariable(string WidgetName, int wf) {
			return WindmillCore.gui_GetDigitVariable(WidgetName, wf);
		}
		public bool gui_SetCharVariable(string WidgetName, int wf, string value) {
			return WindmillCore.gui_SetCharVariable(WidgetName, wf, value);
		}
		/// <summary>
		/// Always passes false as the core's third argument; callers of this wrapper cannot set it.
		/// </summary>
		public string gui_GetCharVariable(string WidgetName, int wf) {
			return WindmillCore.gui_GetCharVariable(WidgetName, wf, false);
		}
		public bool gui_DeleteWidget(string WidgetName, bool foolDel) {
			return WindmillCore.gui_DeleteWidget(WidgetName, foolDel);
		}
		public void gui_RegEvent(string WidgetName, int e, pEvent pE) {
			WindmillCore.gui_RegEvent(WidgetName, e, pE);
		}
		public void gui_RunEvent(string WidgetName, int e) {
			WindmillCore.gui_RunEvent(WidgetName, e);
		}
		public bool gui_AttachWidget(string destName, string sourceName) {
			return WindmillCore.gui_AttachWidget(destName, sourceName);
		}
	}

	/// <summary>
	/// Codes for the int wf parameter of the gui_Set and gui_Get variable methods, which callers
	/// must cast. Values are explicit and not contiguous (9, 13 and 14 are skipped), so inserting
	/// or reordering members changes the integers sent to the core.
	/// </summary>
	public enum WidgetFild {
		POS_X = 1,
		POS_Y,
		SIZE_X,
		SIZE_Y,
		VISIBLE,
		DRAGDROP,
		TCOLOR,
		FCOLOR,
		NAME = 10,
		FATHER,
		TEXT,
		TEX1 = 15,
		TEX2,
		TEX3
	}

	/// <summary>
	/// Codes for the int e parameter of gui_RegEvent and gui_RunEvent, numbered from 1 in
	/// declaration order; adding a member anywhere but the end shifts the later values.
	/// </summary>
	public enum EVENT {
		CLICK = 1,
		ACTIVATE,
		DEACTIVATE,
		DRAG,
		PAINT,
		KEYPRESS,
		DRAGEND
	}
}
