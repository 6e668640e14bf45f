/*
 * Sets up the engine, one GUI button and looping music, then runs a per-frame callback that draws
 * a sprite at the mouse, counts left clicks and prints the score. Clicking the button area or
 * pressing key 1 runs the stop handler.
 */
using WindmillEngine;

class Program {
	static Windmill w = new Windmill();
	static ulong music;
	static int score;
	/// <summary>
	/// Kept in a static field so the delegate stays referenced while the engine may call it.
	/// </summary>
	static pEvent stop = () => {
		w.SoundStop(music);
		w.wmfLog("music playing: " + w.GetSoundState(music));
	};

	static void Main() {
		w.IniEngine("Game", 640, 480, false, 0);
		w.ResourceIni();
		w.LoadRes("game.wrf", true);
		w.TextIni("font", "Arial", 16);
		w.InputIni();
		w.SoundEngineIni(32, false);
		w.gui_CreateWidget(1, "stop", "", 100, 200, "Stop", "button", "", "");
		w.gui_RegEvent("stop", (int)EVENT.CLICK, stop);
		music = w.SoundPlayEx("music.ogg", 1, 0, 0, 1, 1000, true, 0, 0, false, 0);
		w.RunEngine(() => {
			int x = w.GetMouseX(), y = w.GetMouseY();
			w.DrawSprite("hero", x, y, 0, 0, 1, -1);
			if(w.MouseLBPress()) {
				score++;
				// Hit-tests by hand over x 100 to 199 and y 200 to 229, starting at the widget's
				// position.
				if(x >= 100 && x < 200 && y >= 200 && y < 230) {
					w.gui_RunEvent("stop", (int)EVENT.CLICK);
				}
			}
			w.Print("score " + score, 10, 10, 1, 1, -1);
			if(w.KeyCheck(1)) {
				stop();
			}
		});
	}
}
