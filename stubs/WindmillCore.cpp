// Stand-in for the native Windmill engine, which can't be had here: it prints what the game asks for
// and reads input frames from standard input.
#include <cstdio>
#include <cstring>
#include <map>
#include <string>
#define API extern "C"
#define NOP(f) API void f() {}
typedef const char *S;
typedef unsigned long long ID;
typedef void (*pEvent)();
struct Widget { std::map<int, int> digit; std::map<int, std::string> text; std::map<int, pEvent> event; };
struct HierarchyInfo { char name[64], father[64]; };
static int key, mx, my, lb, rb, wheel, px, py, vx, vy, lastAnim;
static ID lastSound;
static std::map<int, bool> anims;
static std::map<ID, int> sounds; // 1 plays, 2 paused, 0 stopped
static std::map<std::string, Widget> gui;

API void IniEngine(S winName, int width, int height) { printf("window %s %dx%d\n", winName, width, height); }
API void WindowIni(S winName, int width, int height) { IniEngine(winName, width, height); }
API void RunEngine(pEvent game) {
	while(px = mx, py = my, scanf("%d %d %d %d %d %d", &key, &mx, &my, &lb, &rb, &wheel) == 6) game();
}
NOP(SetMyCursor) NOP(GraphicsIni) NOP(Work) NOP(ResourceIni) NOP(SceneManagerIni) NOP(SetAnimation)
NOP(ResetAnimation) NOP(UpdateAnimation) NOP(SetAnimationSpeed) NOP(TextIni) NOP(TextGen) NOP(InputIni)
NOP(SoundEngineIni) NOP(SetSoundListener) NOP(SetSoundsVolume) NOP(SetSoundVolume) NOP(DevelopHelp)
#define SHOW(f, what) API void f(S text) { printf(what " %s\n", text); }
SHOW(LoadRes, "load") SHOW(DeleteRes, "delete") SHOW(wmfLog, "log") SHOW(GuiIni, "gui") SHOW(gui_Save, "gui save")
API int Resizing(int width, int height) { return width > 0 && height > 0; }
API void *GetWPFImage() { return 0; }
API void SetViewport(int x, int y) { vx = x; vy = y; }
API void DrawSprite(S fileName, int x, int y) { printf("sprite %s %d %d\n", fileName, x, y); }
API void DrawSpriteF(S fileName, int x, int y) { DrawSprite(fileName, x, y); }
API int CreateAnimation() { return anims[++lastAnim] = true, lastAnim; }
API int CreateAnimationEx() { return CreateAnimation(); }
API int DrawSpriteA(int animID, int x, int y) { printf("animation %d %d %d\n", animID, x, y); return anims.count(animID); }
API void DeleteAnimation(int animID) { anims.erase(animID); }
API void DrawLine(int x1, int y1, int x2, int y2) { printf("line %d %d %d %d\n", x1, y1, x2, y2); }
API void Print(S text, int x, int y) { printf("text %s %d %d\n", text, x, y); }
API void PrintDigit(double digit, int count, int x, int y) { printf("digit %g %d %d\n", digit, x, y); }
#define GET(f, value) API int f() { return value; }
GET(KeysCheck, key) GET(MouseLBPress, lb) GET(MouseRBPress, rb) GET(MouseMoveX, mx - px) GET(MouseMoveY, my - py)
GET(GetMouseX, mx) GET(GetMouseY, my) GET(GetWorldX, mx + vx) GET(GetWorldY, my + vy) GET(RollingMouse, wheel)
API int KeyCheck(int k) { return k == key; }
API ID SoundPlayEx(S fileName) { printf("sound %s %llu\n", fileName, ++lastSound); return sounds[lastSound] = 1, lastSound; }
API void SoundPlay(S fileName) { SoundPlayEx(fileName); }
static void SetSound(ID id, int state) { for(auto &s : sounds) if((!id || s.first == id) && s.second) s.second = state; }
#define SOUND(all, one, state) API void all() { SetSound(0, state); } API void one(ID id) { SetSound(id, state); }
SOUND(SoundsStop, SoundStop, 0) SOUND(SoundsPause, SoundPause, 2) SOUND(SoundsRestore, SoundRestore, 1)
API int GetSoundState(ID id) { return sounds[id] == 1; }
API int SetSoundPos(ID id) { return sounds[id] != 0; }
API int gui_GetHierarchySize() { return gui.size(); }
API void gui_GetHierarchyInfo(HierarchyInfo *wiArray) {
	for(auto &w : gui) {
		snprintf(wiArray->name, 64, "%s", w.first.c_str());
		snprintf(wiArray++->father, 64, "%s", w.second.text[11].c_str());
	}
}
// WidgetFild: POS_X 1, POS_Y 2, NAME 10, FATHER 11, TEXT 12, TEX1..3 15..17
API int gui_CreateWidget(int type, S name, S father, int posX, int posY, S text, S tex1, S tex2, S tex3) {
	if(gui.count(name)) return 0;
	gui[name] = { { { 1, posX }, { 2, posY } }, { { 10, name }, { 11, father }, { 12, text }, { 15, tex1 }, { 16, tex2 }, { 17, tex3 } } };
	return 1;
}
API int gui_SetDigitVariable(S name, int wf, int value) { return gui.count(name) && (gui[name].digit[wf] = value, 1); }
API int gui_GetDigitVariable(S name, int wf) { return gui.count(name) ? gui[name].digit[wf] : 0; }
API int gui_SetCharVariable(S name, int wf, S value) { return gui.count(name) && (gui[name].text[wf] = value, 1); }
API char *gui_GetCharVariable(S name, int wf) { return strdup(gui.count(name) ? gui[name].text[wf].c_str() : ""); }
API int gui_DeleteWidget(S name) { return gui.erase(name); }
API void gui_RegEvent(S name, int e, pEvent pE) { if(gui.count(name)) gui[name].event[e] = pE; }
API void gui_RunEvent(S name, int e) { if(gui.count(name) && gui[name].event[e]) gui[name].event[e](); }
API int gui_AttachWidget(S dest, S source) { return gui.count(dest) && gui.count(source) && (gui[source].text[11] = dest, 1); }
