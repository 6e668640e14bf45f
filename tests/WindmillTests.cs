/*
 * Checks Windmill directly: colour packing, a smoke call of each public method, a widget create,
 * edit, attach, event and delete cycle, and the state changes of a looping sound.
 */
using System;
using System.Reflection;
using WindmillEngine;
using Xunit;

public class WindmillTests {
	Windmill w = new Windmill();

	[Fact]
	public void ColorPacksChannelsMaskedToBytes() {
		// Each channel is masked to 8 bits: 0x180 becomes 0x80 in the top byte, 255 becomes FF, 1
		// becomes 01 and 258 becomes 02. The result is 0x80FF0102.
		Assert.Equal(unchecked((int)0x80FF0102), w.COLOR(0x180, 255, 1, 258));
	}

	[Fact]
	public void EveryCallReachesTheEngine() {
		// Builds a default argument: an empty string, a 9-element array, the zero value of a value
		// type, or null for any other reference type.
		object Arg(Type t) => t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 9) : t.IsValueType ? Activator.CreateInstance(t) : null;
		foreach(MethodInfo m in typeof(Windmill).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			// These three are left out. Every other public instance method declared on Windmill is
			// called once, and the test fails if any call throws.
			if(m.Name != "Work" && m.Name != "GetWPFSource" && m.Name != "RunEngine") {
				m.Invoke(w, Array.ConvertAll(m.GetParameters(), p => Arg(p.ParameterType)));
			}
		}
	}

	[Fact]
	public void WidgetJob() {
		Assert.True(w.gui_CreateWidget(1, "panel", "", 5, 6, "", "", "", ""));
		// A second widget with an existing name is rejected.
		Assert.False(w.gui_CreateWidget(1, "panel", "", 0, 0, "", "", "", ""));
		Assert.True(w.gui_CreateWidget(2, "ok", "", 0, 0, "OK", "", "", ""));
		w.gui_SetDigitVariable("ok", (int)WidgetFild.POS_X, 40);
		Assert.Equal(40, w.gui_GetDigitVariable("ok", (int)WidgetFild.POS_X));
		w.gui_SetCharVariable("ok", (int)WidgetFild.TEXT, "Yes");
		Assert.Equal("Yes", w.gui_GetCharVariable("ok", (int)WidgetFild.TEXT));
		w.gui_AttachWidget("panel", "ok");
		Assert.Contains(w.gui_GetHierarchyInfo(), h => h.name == "ok" && h.father == "panel");
		bool clicked = false;
		pEvent click = () => clicked = true;
		w.gui_RegEvent("ok", (int)EVENT.CLICK, click);
		w.gui_RunEvent("ok", (int)EVENT.CLICK);
		Assert.True(clicked);
		w.gui_DeleteWidget("ok", true);
		w.gui_DeleteWidget("panel", true);
		// Once both widgets are gone, the hierarchy comes back as null rather than as an empty
		// array.
		Assert.Null(w.gui_GetHierarchyInfo());
	}

	[Fact]
	public void SoundJob() {
		ulong id = w.SoundPlayEx("music", 1, 0, 0, 1, 9, true, 0, 0, false, 0);
		w.SoundPause(id);
		Assert.False(w.GetSoundState(id));
		w.SoundRestore(id);
		Assert.True(w.GetSoundState(id));
		w.SoundStop(id);
		Assert.False(w.GetSoundState(id));
	}
}
