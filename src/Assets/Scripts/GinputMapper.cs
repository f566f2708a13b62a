/*
 * Keeps a per-platform table of gamepad layouts that turn abstract GamepadButton values into raw
 * joystick button numbers and Input Manager axis numbers, and lets a remapping screen record,
 * store and reload user layouts. Init builds the table once, on the first lookup: it adds the
 * built-in layouts for Windows, macOS or Android, then appends the user layouts read from
 * PlayerPrefs, so user layouts always sit after the built-in ones. Outside Ginput.ouya mode,
 * button and axis lookups scan the list from the end, so a user layout for a pad name shadows a
 * built-in layout with the same name. A remap flow creates a layout with NewEmptyMap, fills it
 * through SetCustomButton, SetCustomAxis and UpdateCustomAxisData using the returned list index,
 * and stores it with SaveCustomMappings. All state is static and shared, and a list index handed
 * out stays valid only until a custom layout is removed or the layouts are reloaded.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GinputMapper
{	
    /// <summary>
    /// One layout: the pad names it answers to and two 32-slot tables indexed by
    /// (int)GamepadButton, so every GamepadButton value used here must be below 32. It is a struct
    /// held in a List, so a copy read from the list still shares its buttons and axis arrays with
    /// the stored one; that sharing is what lets the static setters below change a stored layout
    /// through allGamepadMappings[i].
    /// </summary>
    struct GamepadMap
    {
        /// <summary>
        /// Compared against upper-cased pad names by the lookups; only names[0] is written out by
        /// SaveCustomMappings, so extra names on a custom layout are lost on reload.
        /// </summary>
        public List<string> names;
        /// <summary>
        /// True for user layouts; it decides what SaveCustomMappings writes, what RemoveCustomMap
        /// and RemoveAllCustomMaps may delete, which result CheckPadType gives, and whether
        /// GetButtonImage may use the layout's names.
        /// </summary>
        public bool customMap;
        public ButtonID[] buttons;
        public AxisID[] axis;
        /// <summary>
        /// False on any new GamepadMap, so the arrays and names list stay null until the first
        /// AddName, SetButton or SetAxis runs Init. A copy taken from the list before that would
        /// allocate arrays of its own and lose every change, which is why each layout gets a name
        /// before it is stored.
        /// </summary>
        bool initialised;

        /// <summary>
        /// Fills every slot with an empty entry, NOBUTTON with index -1 and, for axes, nonExistant
        /// true, so slots a layout never sets read as absent rather than as button or axis 0.
        /// Button display names are not assigned here; GetButtonName checks for both null and
        /// empty.
        /// </summary>
        void Init()
        {
            initialised = true;

            buttons = new ButtonID[32];
            axis = new AxisID[32];

            this.names = new List<string>();

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new ButtonID();
                buttons[i].button = GamepadButton.NOBUTTON;
                buttons[i].index = -1;
                buttons[i].compareType = 0;
                buttons[i].compareVal = 0;
            }
            for (int i = 0; i < axis.Length; i++)
            {
                axis[i] = new AxisID();
                axis[i].button = GamepadButton.NOBUTTON;
                axis[i].axisIndex = -1;
                axis[i].invert = false;
                axis[i].nonExistant = true;
                axis[i].name = "";
            }
        }

        public void AddName(string name)
        {
            if (!initialised) Init();
            this.names.Add(name);
        }
        /// <summary>
        /// Writes the slot picked by the button's own enum value, so a layout holds one entry per
        /// GamepadButton and setting it again overwrites the previous one; compareType and
        /// compareVal are stored exactly as given.
        /// </summary>
        public void SetButton(GamepadButton button, int index, int compareType, float compareVal, string displayName)
        {
            if (!initialised) Init();
            buttons[(int)button].button = button;
            buttons[(int)button].index = index;
            buttons[(int)button].compareType = compareType;
            buttons[(int)button].compareVal = compareVal;
            buttons[(int)button].displayName = displayName;
        }
        /// <summary>
        /// Same slot rule as SetButton. nonExistant is derived from axisIndex alone, so passing -1
        /// marks the axis absent while the invert, clamp and display name values are still stored.
        /// </summary>
        public void SetAxis(GamepadButton button, int axisIndex, bool inv, bool clamp, string displayName)
        {
            if (!initialised) Init();
            axis[(int)button].button = button;
            axis[(int)button].axisIndex = axisIndex;
            axis[(int)button].invert = inv;
            axis[(int)button].clamp = clamp;
            if (axisIndex == -1){ axis[(int)button].nonExistant = true; }
            if (axisIndex != -1){ axis[(int)button].nonExistant = false; }
            axis[(int)button].displayName = displayName;
        }
    }

    /// <summary>
    /// Null until Init runs; built-in layouts first, then custom ones. Only CheckPadType,
    /// GetButtonIndex and GetAxisName call Init; the save, load, remove and custom-edit methods
    /// index the list directly and need one of those to have run first.
    /// </summary>
    static List<GamepadMap> allGamepadMappings = null;

    /// <summary>
    /// Guards Init so the table is built once per run; nothing in this class sets it back to false.
    /// </summary>
    static bool initialised = false;


    /// <summary>
    /// Created from the first prefab passed to GetButtonImage and kept across scene loads; prefabs
    /// passed on later calls are ignored while it exists.
    /// </summary>
    static GameObject buttonImageReferences = null;

    /// <summary>
    /// Serialises every custom layout into one text value under the PlayerPrefs key
    /// GinputCustomMapping, replacing what was stored. Each block is names[0] followed by 32 button
    /// lines and 32 axis lines, 65 lines in all, which is the fixed stride LoadCustomMappings reads
    /// back. Built-in layouts are never written, and with no custom layouts the stored text is
    /// cleared.
    /// </summary>
    public static void SaveCustomMappings()
    {
        string output = "";

        for (int i = 0; i < allGamepadMappings.Count; i++)
        {
            if (allGamepadMappings[i].customMap)
            {
                // The separator goes before every block but the first, so the text neither starts
                // nor ends with a newline and Split('\n') on load yields exactly 65 lines per
                // block.
                if (output.Length > 0) output += "\n";

                //custom save
                output += allGamepadMappings[i].names[0];
                for (int j = 0; j < allGamepadMappings[i].buttons.Length; j++)
                {
                    // Button line: enum value, raw index, compareType, compareVal, display name,
                    // separated by commas. The loader splits on commas and newlines, so a display
                    // name holding either would shift the fields it reads back.
                    output += "\n" + ((int)(allGamepadMappings[i].buttons[j].button)).ToString();
                    output += "," + allGamepadMappings[i].buttons[j].index.ToString();
                    output += "," + allGamepadMappings[i].buttons[j].compareType.ToString();
                    // Formatting with en-US keeps the decimal point a dot, so 0.4 is written as
                    // 0.4 rather than 0,4 under a comma-decimal culture; MakeFloat parses with the
                    // same culture.
                    output += "," + allGamepadMappings[i].buttons[j].compareVal.ToString(new CultureInfo("en-US"));
                    output += "," + allGamepadMappings[i].buttons[j].displayName;
                }
                for (int j = 0; j < allGamepadMappings[i].axis.Length; j++)
                {
                    // Axis line: enum value, axis index, invert, clamp, display name; the bools
                    // are written as True or False, which the loader compares against the exact
                    // text "True".
                    output += "\n" + ((int)(allGamepadMappings[i].axis[j].button)).ToString();
                    output += "," + allGamepadMappings[i].axis[j].axisIndex.ToString();
                    output += "," + allGamepadMappings[i].axis[j].invert.ToString();
                    output += "," + allGamepadMappings[i].axis[j].clamp.ToString();
                    output += "," + allGamepadMappings[i].axis[j].displayName;
                }
            }
        }

        PlayerPrefs.SetString("GinputCustomMapping", output);
    }

    /// <summary>
    /// Trims surrounding whitespace, a trailing carriage return included, and parses with en-US so
    /// the dot written by SaveCustomMappings is read back as the decimal point; malformed text
    /// throws a FormatException out of LoadCustomMappings.
    /// </summary>
    static float MakeFloat(string v)
    {
        return Convert.ToSingle(v.Trim(), new CultureInfo("en-US"));
    }
    /// <summary>
    /// Same trimming and culture as MakeFloat; used for enum values and indices, so negative values
    /// such as -20 or -1 come back exactly as written.
    /// </summary>
    static int MakeInt(string v)
    {
        return Convert.ToInt32(v.Trim(), new CultureInfo("en-US"));
    }

    /// <summary>
    /// Drops every custom layout held in memory, then rebuilds them from the saved text, so calling
    /// it discards unsaved custom edits and shifts any list index NewEmptyMap returned. It needs
    /// the list to exist; Init calls it last so built-in layouts stay at the front.
    /// </summary>
    public static void LoadCustomMappings()
    {
        RemoveAllCustomMaps();
        string input = PlayerPrefs.GetString("GinputCustomMapping", "");
        // With nothing saved, only the built-in layouts remain.
        if (input == ""){ return; }

        string[] lines = input.Split('\n');

        // Fixed block size: one name line, 32 button lines and 32 axis lines, matching the array
        // size in GamepadMap.Init and the writer's layout. Text whose line count is not a multiple
        // of 65 makes the inner loops index past the end of lines and throw.
        int linesPerMap = 1 + (32 * 2);

        for (int i = 0; i < lines.Length; i+= linesPerMap)
        {
            GamepadMap m = new GamepadMap();

            m.customMap = true;
            // AddName on the fresh struct allocates its arrays and fills them with empty entries
            // before the saved values overwrite them; only the single saved name is restored.
            m.AddName(lines[i]);
            for (int j = i+1; j < i+1+32; j++)
            {
                string[] vals = lines[j].Split(',');
                // The slot written is taken from the saved enum value in field 0, not from the
                // line's position inside the block.
                m.SetButton((GamepadButton)MakeInt(vals[0]), MakeInt(vals[1]), MakeInt(vals[2]), MakeFloat(vals[3]), vals[4]);
            }
            for (int j = i + 1 + 32; j < i + 1 + 32 + 32; j++)
            {
                string[] vals = lines[j].Split(',');
                // Any field text other than exactly "True" reads as false.
                m.SetAxis((GamepadButton)MakeInt(vals[0]), MakeInt(vals[1]), vals[2]== "True", vals[3] == "True", vals[4]);
            }

			// Appended after the built-in layouts, so the backwards searches in GetButtonIndex and
			// GetAxisName reach it first.
			allGamepadMappings.Add(m);
        }
    }
    #region mapping stuff


    /// <summary>
    /// True in both the Windows player and the Windows editor, so play mode in the editor uses the
    /// same built-in layouts as a Windows build.
    /// </summary>
    static bool IsWindows()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return true;
        }
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same pairing of player and editor for macOS.
    /// </summary>
    static bool IsOSX()
    {
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            return true;
        }
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Matches only the Linux player, not the editor running on Linux.
    /// </summary>
    static bool IsLinux()
    {
        if (Application.platform == RuntimePlatform.LinuxPlayer)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True on any Android device; Init then switches the whole class into Ginput.ouya mode.
    /// </summary>
    static bool IsAndroid()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports where a pad name appears: 0 nowhere, 1 only in built-in layouts, 2 only in custom
    /// layouts, 3 in both; a name present in a built-in layout and in a saved custom one gives 3.
    /// The comparison is exact and case-sensitive, unlike GetButtonIndex, and built-in names are
    /// stored in upper case, so a mixed-case padname never matches them.
    /// </summary>
    public static int CheckPadType(string padname)
    {
        Init();

        bool existsInOriginals = false;
        bool existsInCustom = false;

        for (int i = 0; i < allGamepadMappings.Count; i++)
        {
            for (int j = 0; j < allGamepadMappings[i].names.Count; j++)
            {
                if (allGamepadMappings[i].names[j] == padname)
                {
                    if (allGamepadMappings[i].customMap){ existsInCustom = true; }
					else { existsInOriginals = true; }
                }
            }
        }
        if (!existsInOriginals && !existsInCustom) { return 0; }
        if (existsInOriginals && !existsInCustom) { return 1; }
        if (!existsInOriginals && existsInCustom) { return 2; }
        if (existsInOriginals && existsInCustom) { return 3; }
        return 0;
    }
    /// <summary>
    /// Removes at most one custom layout carrying padname: the loop keeps overwriting remIndex, so
    /// the last matching layout in the list goes and earlier duplicates stay. Built-in layouts with
    /// that name are never removed and an unknown name changes nothing. Every index after the
    /// removed one drops by one.
    /// </summary>
    public static void RemoveCustomMap(string padname)
    {
        int remIndex = -1;
        for (int i = 0; i < allGamepadMappings.Count; i++)
        {
            for (int j = 0; j < allGamepadMappings[i].names.Count; j++)
            {
                if (allGamepadMappings[i].names[j] == padname && allGamepadMappings[i].customMap)
                {
                    remIndex = i;
                }
            }
        }
        if (remIndex != -1) { allGamepadMappings.RemoveAt(remIndex);}
    }
    public static void RemoveAllCustomMaps()
    {
        for (int i = 0; i < allGamepadMappings.Count; i++)
        {
            if (allGamepadMappings[i].customMap)
            {
                allGamepadMappings.RemoveAt(i);
                // Steps back so the element that slid into position i after RemoveAt is checked
                // too; without it, two adjacent custom layouts would leave the second one in
                // place.
                i --;
            }
        }
    }
    /// <summary>
    /// Starts a custom layout with every slot empty, appends it last so it shadows any earlier
    /// layout with the same name, and returns its list index for the SetCustom and UpdateCustom
    /// calls. The name is stored as given while lookups compare against an upper-cased pad name, so
    /// a mixed-case name here is never found.
    /// </summary>
    public static int NewEmptyMap(string padname)
    {
        GamepadMap g = new GamepadMap();
        g.customMap = true;
        g.AddName(padname);

        allGamepadMappings.Add(g);
        return allGamepadMappings.Count-1;
    }
    /// <summary>
    /// Builds the shared list once: at most one platform branch adds built-in layouts, Linux and
    /// any other platform add none, and saved custom layouts are appended last. Each layout is
    /// filled through AddName, SetButton and SetAxis on the local g before Add copies it into the
    /// list.
    /// </summary>
    static void Init()
    {
        if (initialised)
        {
            return;
        }
        initialised = true;

        allGamepadMappings = new List<GamepadMap>();

        GamepadMap g = new GamepadMap();

        if (IsWindows())
        {
            // Each layout starts from a fresh struct whose initialised flag is false, so its first
            // AddName allocates new arrays; filling the next layout on the old g instead would
            // overwrite the arrays already shared with the stored copy.
            g = new GamepadMap();
            g.customMap = false;
            g.AddName("");
            // Lookups upper-case the pad name before comparing, so every built-in name is written
            // in upper case.
            g.AddName("CONTROLLER (AFTERGLOW GAMEPAD FOR XBOX 360)");															   
			g.AddName("CONTROLLER (ROCK CANDY GAMEPAD FOR XBOX 360)");
            g.AddName("CONTROLLER (XBOX 360 WIRELESS RECEIVER FOR WINDOWS)");
            g.AddName("MICROSOFT X-BOX 360 PAD");
            g.AddName("CONTROLLER (XBOX 360 FOR WINDOWS)");
            g.AddName("CONTROLLER (XBOX360 GAMEPAD)");
            g.AddName("XBOX 360 FOR WINDOWS (CONTROLLER)");
            g.AddName("MICROSOFT WIRELESS 360 CONTROLLER");
            g.AddName("CONTROLLER (XBOX ONE FOR WINDOWS)");
			
            // Button numbers are the raw joystick button numbers on this platform as returned by
            // GetButtonIndex; the same control gets different numbers per layout, e.g. the A slot
            // is button 0 here, 1 in the layout that follows and 16 in the first macOS layout.
            g.SetButton(GamepadButton.A, 0, 0, 0.0f, "A");
            g.SetButton(GamepadButton.B, 1, 0, 0.0f, "B");
            g.SetButton(GamepadButton.X, 2, 0, 0.0f, "X");
            g.SetButton(GamepadButton.Y, 3, 0, 0.0f, "Y");
            g.SetButton(GamepadButton.LB, 4, 0, 0.0f, "LB");
            g.SetButton(GamepadButton.RB, 5, 0, 0.0f, "RB");
            g.SetButton(GamepadButton.L3, 8, 0, 0.0f, "L3");
            g.SetButton(GamepadButton.R3, 9, 0, 0.0f, "R3");
            g.SetButton(GamepadButton.START, 7, 0, 0.0f, "START");
            g.SetButton(GamepadButton.BACK, 6, 0, 0.0f, "BACK");
            // These slots share index -20 and compareType 1, and each of them also gets an axis
            // entry below under the same GamepadButton.
            g.SetButton(GamepadButton.LT, -20, 1, 0.0f, "LT");//DONT USE ACTUAL BUTTONS, LT AND RT ARE AXIS BASED
            g.SetButton(GamepadButton.RT, -20, 1, 0.0f, "RT");
            g.SetButton(GamepadButton.DPAD_LEFT, -20, 1, 0.0f, "DPAD LEFT");
            g.SetButton(GamepadButton.DPAD_RIGHT, -20, 1, 0.0f, "DPAD RIGHT");
            g.SetButton(GamepadButton.DPAD_UP, -20, 1, 0.0f, "DPAD UP");
            g.SetButton(GamepadButton.DPAD_DOWN, -20, 1, 0.0f, "DPAD DOWN");
            g.SetButton(GamepadButton.LSTICK_LEFT, -20, 1, 0.4f, "STICK-L LEFT");
            g.SetButton(GamepadButton.LSTICK_RIGHT, -20, 1, 0.4f, "STICK-L RIGHT");
            g.SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.4f, "STICK-L UP");
            g.SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.4f, "STICK-L DOWN");
            g.SetButton(GamepadButton.RSTICK_LEFT, -20, 1, 0.4f, "STICK-R LEFT");
            g.SetButton(GamepadButton.RSTICK_RIGHT, -20, 1, 0.4f, "STICK-R RIGHT");
            g.SetButton(GamepadButton.RSTICK_UP, -20, 1, 0.4f, "STICK-R UP");
            g.SetButton(GamepadButton.RSTICK_DOWN, -20, 1, 0.4f, "STICK-R DOWN");
            // Axis numbers are 1-based, matching the "Joy{slot} Axis {n}" names that GetAxisName
            // builds and that GetAxisStates reads for n from 1 to 10; the Y stick axes are
            // inverted while the X ones are not.
            g.SetAxis(GamepadButton.LSTICK_X, 1, false, false, "STICK-L");
            g.SetAxis(GamepadButton.LSTICK_Y, 2, true, false, "STICK-L");
            g.SetAxis(GamepadButton.RSTICK_X, 4, false, false, "STICK-R");
            g.SetAxis(GamepadButton.RSTICK_Y, 5, true, false, "STICK-R");
            // Both triggers read axis 3 and differ only in invert, each with clamp on; the same
            // pattern splits one axis into two directions for the d-pad and stick directions
            // below, e.g. DPAD_LEFT is axis 6 inverted and DPAD_RIGHT is axis 6 as read.
            g.SetAxis(GamepadButton.LT, 3, false, true, "LT");
            g.SetAxis(GamepadButton.RT, 3, true, true, "RT");
            g.SetAxis(GamepadButton.DPAD_LEFT, 6, true, true, "DPAD LEFT");
            g.SetAxis(GamepadButton.DPAD_RIGHT, 6, false, true, "DPAD RIGHT");
            g.SetAxis(GamepadButton.DPAD_UP, 7, false, true, "DPAD UP");
            g.SetAxis(GamepadButton.DPAD_DOWN, 7, true, true, "DPAD DOWN");
            // The whole-axis entries DPAD_X and DPAD_Y use the same axes as the directional ones
            // but without invert or clamp.
            g.SetAxis(GamepadButton.DPAD_X, 6, false, false, "DPAD");
            g.SetAxis(GamepadButton.DPAD_Y, 7, false, false, "DPAD");
            g.SetAxis(GamepadButton.LSTICK_LEFT, 1, true, true, "STICK-L LEFT");
            g.SetAxis(GamepadButton.LSTICK_RIGHT, 1, false, true, "STICK-L RIGHT");
            g.SetAxis(GamepadButton.LSTICK_UP, 2, true, true, "STICK-L UP");
            g.SetAxis(GamepadButton.LSTICK_DOWN, 2, false, true, "STICK-L DOWN");
            g.SetAxis(GamepadButton.RSTICK_LEFT, 4, true, true, "STICK-R LEFT");
            g.SetAxis(GamepadButton.RSTICK_RIGHT, 4, false, true, "STICK-R RIGHT");
            g.SetAxis(GamepadButton.RSTICK_UP, 5, true, true, "STICK-R UP");
            g.SetAxis(GamepadButton.RSTICK_DOWN, 5, false, true, "STICK-R DOWN");
            
            // Add stores a copy of g that shares its arrays; this is harmless only because g is
            // replaced before the next layout is filled.
            allGamepadMappings.Add(g);

            // == PS4 wireless controller =========
            g = new GamepadMap();
            g.customMap = false;
            g.AddName("WIRELESS CONTROLLER");
            // Face buttons are mapped by position, so the display names shown for this pad differ
            // from the A, B, X and Y slots they fill.
            g.SetButton(GamepadButton.A, 1, 0, 0.0f, "X");
            g.SetButton(GamepadButton.B, 2, 0, 0.0f, "O");
            g.SetButton(GamepadButton.X, 0, 0, 0.0f, "SQUARE");
            g.SetButton(GamepadButton.Y, 3, 0, 0.0f, "TRIANGLE");
            g.SetButton(GamepadButton.LB, 4, 0, 0.0f, "L1");
            g.SetButton(GamepadButton.RB, 5, 0, 0.0f, "R1");
            g.SetButton(GamepadButton.L3, 10, 0, 0.0f, "L3");
            g.SetButton(GamepadButton.R3, 11, 0, 0.0f, "R3");
            g.SetButton(GamepadButton.START, 9, 0, 0.0f, "OPTIONS");
            g.SetButton(GamepadButton.BACK, 8, 0, 0.0f, "SHARE");
            // Unlike the previous layout, the trigger slots carry real button numbers 6 and 7 with
            // compareType 0, alongside the axis entries set below.
            g.SetButton(GamepadButton.LT, 6, 0, 0.0f, "L2"); //LT and RT are mapped are axis 
            g.SetButton(GamepadButton.RT, 7, 0, 0.0f, "R2");
            g.SetButton(GamepadButton.DPAD_LEFT, -20, 1, 0.0f, "DPAD LEFT");
            g.SetButton(GamepadButton.DPAD_RIGHT, -20, 1, 0.0f, "DPAD RIGHT");
            g.SetButton(GamepadButton.DPAD_UP, -20, 1, 0.0f, "DPAD UP");
            g.SetButton(GamepadButton.DPAD_DOWN, -20, 1, 0.0f, "DPAD DOWN");
            g.SetButton(GamepadButton.LSTICK_LEFT, -20, 1, 0.4f, "STICK-L LEFT");
            g.SetButton(GamepadButton.LSTICK_RIGHT, -20, 1, 0.4f, "STICK-L RIGHT");
            g.SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.4f, "STICK-L UP");
            g.SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.4f, "STICK-L DOWN");
            g.SetButton(GamepadButton.RSTICK_LEFT, -20, 1, 0.4f, "STICK-R LEFT");
            g.SetButton(GamepadButton.RSTICK_RIGHT, -20, 1, 0.4f, "STICK-R RIGHT");
            g.SetButton(GamepadButton.RSTICK_UP, -20, 1, 0.4f, "STICK-R UP");
            g.SetButton(GamepadButton.RSTICK_DOWN, -20, 1, 0.4f, "STICK-R DOWN");
            g.SetAxis(GamepadButton.LSTICK_X, 1, false, false, "STICK-L");
            g.SetAxis(GamepadButton.LSTICK_Y, 2, true, false, "STICK-L");
            g.SetAxis(GamepadButton.RSTICK_X, 4, false, false, "STICK-R");
            g.SetAxis(GamepadButton.RSTICK_Y, 5, true, false, "STICK-R");
            g.SetAxis(GamepadButton.LT, 3, false, true, "LT");
            g.SetAxis(GamepadButton.RT, 3, true, true, "RT");
            // This layout's d-pad reads axes 7 and 8 instead of 6 and 7, while the sticks and
            // triggers match the previous layout.
            g.SetAxis(GamepadButton.DPAD_LEFT, 7, true, true, "DPAD LEFT");
            g.SetAxis(GamepadButton.DPAD_RIGHT, 7, false, true, "DPAD RIGHT");
            g.SetAxis(GamepadButton.DPAD_UP, 8, false, true, "DPAD UP");
            g.SetAxis(GamepadButton.DPAD_DOWN, 8, true, true, "DPAD DOWN");
            g.SetAxis(GamepadButton.DPAD_X, 7, false, false, "DPAD");
            g.SetAxis(GamepadButton.DPAD_Y, 8, false, false, "DPAD");
            g.SetAxis(GamepadButton.LSTICK_LEFT, 1, true, true, "STICK-L LEFT");
            g.SetAxis(GamepadButton.LSTICK_RIGHT, 1, false, true, "STICK-L RIGHT");
            g.SetAxis(GamepadButton.LSTICK_UP, 2, true, true, "STICK-L UP");
            g.SetAxis(GamepadButton.LSTICK_DOWN, 2, false, true, "STICK-L DOWN");
            g.SetAxis(GamepadButton.RSTICK_LEFT, 4, true, true, "STICK-R LEFT");
            g.SetAxis(GamepadButton.RSTICK_RIGHT, 4, false, true, "STICK-R RIGHT");
            g.SetAxis(GamepadButton.RSTICK_UP, 5, true, true, "STICK-R UP");
            g.SetAxis(GamepadButton.RSTICK_DOWN, 5, false, true, "STICK-R DOWN");
            allGamepadMappings.Add(g);
		
        }
        else if (IsOSX())
        {
            g = new GamepadMap();
            g.customMap = false;
            g.AddName("");
            g.AddName("CONTROLLER (AFTERGLOW GAMEPAD FOR XBOX 360)");															   
			g.AddName("CONTROLLER (ROCK CANDY GAMEPAD FOR XBOX 360)");
            g.AddName("CONTROLLER (XBOX 360 WIRELESS RECEIVER FOR WINDOWS)");
            g.AddName("MICROSOFT X-BOX 360 PAD");
            g.AddName("CONTROLLER (XBOX 360 FOR WINDOWS)");
            g.AddName("CONTROLLER (XBOX360 GAMEPAD)");
            g.AddName("XBOX 360 FOR WINDOWS (CONTROLLER)");
            g.AddName("MICROSOFT WIRELESS 360 CONTROLLER");
            g.AddName("ⒸMICROSOFT CORPORATION CONTROLLER");



            // On the macOS layouts the face buttons use numbers 16 to 19 and the shoulder and
            // stick buttons 11 to 14, none of which match the Windows numbering.
            g.SetButton(GamepadButton.A, 16, 0, 0.0f, "A");
            g.SetButton(GamepadButton.B, 17, 0, 0.0f, "B");
            g.SetButton(GamepadButton.X, 18, 0, 0.0f, "X");
            g.SetButton(GamepadButton.Y, 19, 0, 0.0f, "Y");
            g.SetButton(GamepadButton.LB, 13, 0, 0.0f, "LB");
            g.SetButton(GamepadButton.RB, 14, 0, 0.0f, "RB");
            g.SetButton(GamepadButton.L3, 11, 0, 0.0f, "L3");
            g.SetButton(GamepadButton.R3, 12, 0, 0.0f, "R3");
            g.SetButton(GamepadButton.START, 7, 0, 0.0f, "START");
            g.SetButton(GamepadButton.BACK, 6, 0, 0.0f, "BACK");
            // Trigger button slots here carry compareVal -1.0 where the Windows layouts use 0.0.
            g.SetButton(GamepadButton.LT, -20, 1, -1.0f, "LT");
            g.SetButton(GamepadButton.RT, -20, 1, -1.0f, "RT");
            g.SetButton(GamepadButton.DPAD_LEFT, -20, 1, 0.0f, "DPAD LEFT");
            g.SetButton(GamepadButton.DPAD_RIGHT, -20, 1, 0.0f, "DPAD RIGHT");
            // Unlike the Windows layouts, four direction slots here get real numbers (DPAD_UP 5,
            // DPAD_DOWN 6, LSTICK_LEFT 7, LSTICK_RIGHT 8) with compareType 1.
            g.SetButton(GamepadButton.DPAD_UP, 5, 1, 0.0f, "DPAD UP");
            g.SetButton(GamepadButton.DPAD_DOWN, 6, 1, 0.0f, "DPAD DOWN");
            g.SetButton(GamepadButton.LSTICK_LEFT, 7, 1, 0.4f, "STICK-L LEFT");
            g.SetButton(GamepadButton.LSTICK_RIGHT, 8, 1, 0.4f, "STICK-L RIGHT");
            g.SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.4f, "STICK-L UP");
            g.SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.4f, "STICK-L DOWN");
            g.SetButton(GamepadButton.RSTICK_LEFT, -20, 1, 0.4f, "STICK-R LEFT");
            g.SetButton(GamepadButton.RSTICK_RIGHT, -20, 1, 0.4f, "STICK-R RIGHT");
            g.SetButton(GamepadButton.RSTICK_UP, -20, 1, 0.4f, "STICK-R UP");
            g.SetButton(GamepadButton.RSTICK_DOWN, -20, 1, 0.4f, "STICK-R DOWN");
            g.SetAxis(GamepadButton.LSTICK_X, 1, false, false, "STICK-L");
            g.SetAxis(GamepadButton.LSTICK_Y, 2, true, false, "STICK-L");
            g.SetAxis(GamepadButton.RSTICK_X, 3, false, false, "STICK-R");
            g.SetAxis(GamepadButton.RSTICK_Y, 4, true, false, "STICK-R");
            // Triggers read separate axes 5 and 6 with no invert or clamp, instead of one shared
            // axis as on Windows.
            g.SetAxis(GamepadButton.LT, 5, false, false, "LT");
            g.SetAxis(GamepadButton.RT, 6, false, false, "RT");
            g.SetAxis(GamepadButton.DPAD_LEFT, 6, true, true, "DPAD LEFT");
            g.SetAxis(GamepadButton.DPAD_RIGHT, 6, false, true, "DPAD RIGHT");
            g.SetAxis(GamepadButton.DPAD_UP, 7, false, true, "DPAD UP");
            g.SetAxis(GamepadButton.DPAD_DOWN, 7, true, true, "DPAD DOWN");
            g.SetAxis(GamepadButton.DPAD_X, 6, false, false, "DPAD");
            g.SetAxis(GamepadButton.DPAD_Y, 7, false, false, "DPAD");
            g.SetAxis(GamepadButton.LSTICK_LEFT, 1, true, true, "STICK-L LEFT");
            g.SetAxis(GamepadButton.LSTICK_RIGHT, 1, false, true, "STICK-L RIGHT");
            g.SetAxis(GamepadButton.LSTICK_UP, 2, true, true, "STICK-L UP");
            g.SetAxis(GamepadButton.LSTICK_DOWN, 2, false, true, "STICK-L DOWN");
            g.SetAxis(GamepadButton.RSTICK_LEFT, 3, true, true, "STICK-R LEFT");
            g.SetAxis(GamepadButton.RSTICK_RIGHT, 3, false, true, "STICK-R RIGHT");
            g.SetAxis(GamepadButton.RSTICK_UP, 4, true, true, "STICK-R UP");
            g.SetAxis(GamepadButton.RSTICK_DOWN, 4, false, true, "STICK-R DOWN");
            allGamepadMappings.Add(g);
			
            
            // Fresh struct again, so this layout gets arrays of its own.
            g = new GamepadMap();
            g.customMap = false;
            //xbox 1 wireless
            g.AddName("MICROSOFT XBOX ONE WIRED CONTROLLER");
            g.AddName("MICROSOFT XBOX ONE WIRELESS CONTROLLER");
            g.AddName("MICROSOFT XBOX ONE CONTROLLER");
            g.SetButton(GamepadButton.A, 16, 0, 0.0f, "A");
            g.SetButton(GamepadButton.B, 17, 0, 0.0f, "B");
            g.SetButton(GamepadButton.X, 18, 0, 0.0f, "X");
            g.SetButton(GamepadButton.Y, 19, 0, 0.0f, "Y");
            g.SetButton(GamepadButton.LB, 13, 0, 0.0f, "LB");
            g.SetButton(GamepadButton.RB, 14, 0, 0.0f, "RB");
            g.SetButton(GamepadButton.L3, 11, 0, 0.0f, "L3");
            g.SetButton(GamepadButton.R3, 12, 0, 0.0f, "R3");
            g.SetButton(GamepadButton.START, 9, 0, 0.0f, "MENU");
            g.SetButton(GamepadButton.BACK, 6, 0, 0.0f, "BACK");
            g.SetButton(GamepadButton.LT, -20, 1, -1.0f, "LT");
            g.SetButton(GamepadButton.RT, -20, 1, -1.0f, "RT");
            // The d-pad is set here both as buttons 5 to 8 and, further down, as axes 6 and 7.
            g.SetButton(GamepadButton.DPAD_LEFT, 7, 1, 0.0f, "DPAD LEFT");
            g.SetButton(GamepadButton.DPAD_RIGHT, 8, 1, 0.0f, "DPAD RIGHT");
            g.SetButton(GamepadButton.DPAD_UP, 5, 1, 0.0f, "DPAD UP");
            g.SetButton(GamepadButton.DPAD_DOWN, 6, 1, 0.0f, "DPAD DOWN");
            g.SetButton(GamepadButton.LSTICK_LEFT, -20, 1, 0.4f, "STICK-L LEFT");
            g.SetButton(GamepadButton.LSTICK_RIGHT, -20, 1, 0.4f, "STICK-L RIGHT");
            g.SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.4f, "STICK-L UP");
            g.SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.4f, "STICK-L DOWN");
            g.SetButton(GamepadButton.RSTICK_LEFT, -20, 1, 0.4f, "STICK-R LEFT");
            g.SetButton(GamepadButton.RSTICK_RIGHT, -20, 1, 0.4f, "STICK-R RIGHT");
            g.SetButton(GamepadButton.RSTICK_UP, -20, 1, 0.4f, "STICK-R UP");
            g.SetButton(GamepadButton.RSTICK_DOWN, -20, 1, 0.4f, "STICK-R DOWN");
            g.SetAxis(GamepadButton.LSTICK_X, 1, false, false, "STICK-L");
            g.SetAxis(GamepadButton.LSTICK_Y, 2, true, false, "STICK-L");
            g.SetAxis(GamepadButton.RSTICK_X, 3, false, false, "STICK-R");
            g.SetAxis(GamepadButton.RSTICK_Y, 4, true, false, "STICK-R");
            g.SetAxis(GamepadButton.LT, 5, false, false, "LT");
            g.SetAxis(GamepadButton.RT, 6, false, false, "RT");
            g.SetAxis(GamepadButton.DPAD_LEFT, 6, true, true, "DPAD LEFT");
            g.SetAxis(GamepadButton.DPAD_RIGHT, 6, false, true, "DPAD RIGHT");
            g.SetAxis(GamepadButton.DPAD_UP, 7, false, true, "DPAD UP");
            g.SetAxis(GamepadButton.DPAD_DOWN, 7, true, true, "DPAD DOWN");
            g.SetAxis(GamepadButton.DPAD_X, 6, false, false, "DPAD");
            g.SetAxis(GamepadButton.DPAD_Y, 7, false, false, "DPAD");
            g.SetAxis(GamepadButton.LSTICK_LEFT, 1, true, true, "STICK-L LEFT");
            g.SetAxis(GamepadButton.LSTICK_RIGHT, 1, false, true, "STICK-L RIGHT");
            g.SetAxis(GamepadButton.LSTICK_UP, 2, true, true, "STICK-L UP");
            g.SetAxis(GamepadButton.LSTICK_DOWN, 2, false, true, "STICK-L DOWN");
            g.SetAxis(GamepadButton.RSTICK_LEFT, 3, true, true, "STICK-R LEFT");
            g.SetAxis(GamepadButton.RSTICK_RIGHT, 3, false, true, "STICK-R RIGHT");
            g.SetAxis(GamepadButton.RSTICK_UP, 4, true, true, "STICK-R UP");
            g.SetAxis(GamepadButton.RSTICK_DOWN, 4, false, true, "STICK-R DOWN");
            allGamepadMappings.Add(g);

			// Every button and axis value in this layout repeats the previous one; only the name
			// differs, so the two have to be edited together to stay alike.
			g = new GamepadMap();
            g.customMap = false;
            //xbox 360 wired
            g.AddName("©MICROSOFT CORPORATION XBOX 360 WIRED CONTROLLER");
            g.SetButton(GamepadButton.A, 16, 0, 0.0f, "A");
            g.SetButton(GamepadButton.B, 17, 0, 0.0f, "B");
            g.SetButton(GamepadButton.X, 18, 0, 0.0f, "X");
            g.SetButton(GamepadButton.Y, 19, 0, 0.0f, "Y");
            g.SetButton(GamepadButton.LB, 13, 0, 0.0f, "LB");
            g.SetButton(GamepadButton.RB, 14, 0, 0.0f, "RB");
            g.SetButton(GamepadButton.L3, 11, 0, 0.0f, "L3");
            g.SetButton(GamepadButton.R3, 12, 0, 0.0f, "R3");
            g.SetButton(GamepadButton.START, 9, 0, 0.0f, "MENU");
            g.SetButton(GamepadButton.BACK, 6, 0, 0.0f, "BACK");
            g.SetButton(GamepadButton.LT, -20, 1, -1.0f, "LT");
            g.SetButton(GamepadButton.RT, -20, 1, -1.0f, "RT");
            g.SetButton(GamepadButton.DPAD_LEFT, 7, 1, 0.0f, "DPAD LEFT");
            g.SetButton(GamepadButton.DPAD_RIGHT, 8, 1, 0.0f, "DPAD RIGHT");
            g.SetButton(GamepadButton.DPAD_UP, 5, 1, 0.0f, "DPAD UP");
            g.SetButton(GamepadButton.DPAD_DOWN, 6, 1, 0.0f, "DPAD DOWN");
            g.SetButton(GamepadButton.LSTICK_LEFT, -20, 1, 0.4f, "STICK-L LEFT");
            g.SetButton(GamepadButton.LSTICK_RIGHT, -20, 1, 0.4f, "STICK-L RIGHT");
            g.SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.4f, "STICK-L UP");
            g.SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.4f, "STICK-L DOWN");
            g.SetButton(GamepadButton.RSTICK_LEFT, -20, 1, 0.4f, "STICK-R LEFT");
            g.SetButton(GamepadButton.RSTICK_RIGHT, -20, 1, 0.4f, "STICK-R RIGHT");
            g.SetButton(GamepadButton.RSTICK_UP, -20, 1, 0.4f, "STICK-R UP");
            g.SetButton(GamepadButton.RSTICK_DOWN, -20, 1, 0.4f, "STICK-R DOWN");
            g.SetAxis(GamepadButton.LSTICK_X, 1, false, false, "STICK-L");
            g.SetAxis(GamepadButton.LSTICK_Y, 2, true, false, "STICK-L");
            g.SetAxis(GamepadButton.RSTICK_X, 3, false, false, "STICK-R");
            g.SetAxis(GamepadButton.RSTICK_Y, 4, true, false, "STICK-R");
            g.SetAxis(GamepadButton.LT, 5, false, false, "LT");
            g.SetAxis(GamepadButton.RT, 6, false, false, "RT");
            g.SetAxis(GamepadButton.DPAD_LEFT, 6, true, true, "DPAD LEFT");
            g.SetAxis(GamepadButton.DPAD_RIGHT, 6, false, true, "DPAD RIGHT");
            g.SetAxis(GamepadButton.DPAD_UP, 7, false, true, "DPAD UP");
            g.SetAxis(GamepadButton.DPAD_DOWN, 7, true, true, "DPAD DOWN");
            g.SetAxis(GamepadButton.DPAD_X, 6, false, false, "DPAD");
            g.SetAxis(GamepadButton.DPAD_Y, 7, false, false, "DPAD");
            g.SetAxis(GamepadButton.LSTICK_LEFT, 1, true, true, "STICK-L LEFT");
            g.SetAxis(GamepadButton.LSTICK_RIGHT, 1, false, true, "STICK-L RIGHT");
            g.SetAxis(GamepadButton.LSTICK_UP, 2, true, true, "STICK-L UP");
            g.SetAxis(GamepadButton.LSTICK_DOWN, 2, false, true, "STICK-L DOWN");
            g.SetAxis(GamepadButton.RSTICK_LEFT, 3, true, true, "STICK-R LEFT");
            g.SetAxis(GamepadButton.RSTICK_RIGHT, 3, false, true, "STICK-R RIGHT");
            g.SetAxis(GamepadButton.RSTICK_UP, 4, true, true, "STICK-R UP");
            g.SetAxis(GamepadButton.RSTICK_DOWN, 4, false, true, "STICK-R DOWN");
            allGamepadMappings.Add(g);
			
			
            g = new GamepadMap();
            g.customMap = false;
            //ps3
            g.AddName("SONY PLAYSTATION(R)3 CONTROLLER");

            // Face buttons sit at 12 to 15 and the d-pad at buttons 4 to 7 in this layout, with
            // stick clicks, start and select at 0 to 3.
            g.SetButton(GamepadButton.A, 14, 0, 0.0f, "X");
            g.SetButton(GamepadButton.B, 13, 0, 0.0f, "O");
            g.SetButton(GamepadButton.X, 15, 0, 0.0f, "SQUARE");
            g.SetButton(GamepadButton.Y, 12, 0, 0.0f, "TRIANGLE"); 
            g.SetButton(GamepadButton.LB, 10, 0, 0.0f, "L1");
            g.SetButton(GamepadButton.RB, 11, 0, 0.0f, "R1");
            g.SetButton(GamepadButton.L3, 1, 0, 0.0f, "L3");
            g.SetButton(GamepadButton.R3, 2, 0, 0.0f, "R3");
            g.SetButton(GamepadButton.START, 3, 0, 0.0f, "START");
            g.SetButton(GamepadButton.BACK, 0, 0, 0.0f, "SELECT");
            g.SetButton(GamepadButton.LT, -20, 1, -1.0f, "L2");
            g.SetButton(GamepadButton.RT, -20, 1, -1.0f, "R2");
            g.SetButton(GamepadButton.DPAD_LEFT, 7, 1, 0.0f, "DPAD LEFT");
            g.SetButton(GamepadButton.DPAD_RIGHT, 5, 1, 0.0f, "DPAD RIGHT");
            g.SetButton(GamepadButton.DPAD_UP, 4, 1, 0.0f, "DPAD UP");
            g.SetButton(GamepadButton.DPAD_DOWN, 6, 1, 0.0f, "DPAD DOWN");
            g.SetButton(GamepadButton.LSTICK_LEFT, -20, 1, 0.4f, "STICK-L LEFT");
            g.SetButton(GamepadButton.LSTICK_RIGHT, -20, 1, 0.4f, "STICK-L RIGHT");
            g.SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.4f, "STICK-L UP");
            g.SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.4f, "STICK-L DOWN");
            g.SetButton(GamepadButton.RSTICK_LEFT, -20, 1, 0.4f, "STICK-R LEFT");
            g.SetButton(GamepadButton.RSTICK_RIGHT, -20, 1, 0.4f, "STICK-R RIGHT");
            g.SetButton(GamepadButton.RSTICK_UP, -20, 1, 0.4f, "STICK-R UP");
            g.SetButton(GamepadButton.RSTICK_DOWN, -20, 1, 0.4f, "STICK-R DOWN");
            g.SetAxis(GamepadButton.LSTICK_X, 1, false, false, "STICK-L");
            g.SetAxis(GamepadButton.LSTICK_Y, 2, true, false, "STICK-L");
            g.SetAxis(GamepadButton.RSTICK_X, 3, false, false, "STICK-R");
            g.SetAxis(GamepadButton.RSTICK_Y, 4, true, false, "STICK-R");
            g.SetAxis(GamepadButton.LT, 5, false, false, "LT");
            g.SetAxis(GamepadButton.RT, 6, false, false, "RT");
            g.SetAxis(GamepadButton.DPAD_LEFT, 6, true, true, "DPAD LEFT");
            g.SetAxis(GamepadButton.DPAD_RIGHT, 6, false, true, "DPAD RIGHT");
            g.SetAxis(GamepadButton.DPAD_UP, 7, false, true, "DPAD UP");
            g.SetAxis(GamepadButton.DPAD_DOWN, 7, true, true, "DPAD DOWN");
            g.SetAxis(GamepadButton.DPAD_X, 6, false, false, "DPAD");
            g.SetAxis(GamepadButton.DPAD_Y, 7, false, false, "DPAD");
            g.SetAxis(GamepadButton.LSTICK_LEFT, 1, true, true, "STICK-L LEFT");
            g.SetAxis(GamepadButton.LSTICK_RIGHT, 1, false, true, "STICK-L RIGHT");
            g.SetAxis(GamepadButton.LSTICK_UP, 2, true, true, "STICK-L UP");
            g.SetAxis(GamepadButton.LSTICK_DOWN, 2, false, true, "STICK-L DOWN");
            g.SetAxis(GamepadButton.RSTICK_LEFT, 3, true, true, "STICK-R LEFT");
            g.SetAxis(GamepadButton.RSTICK_RIGHT, 3, false, true, "STICK-R RIGHT");
            g.SetAxis(GamepadButton.RSTICK_UP, 4, true, true, "STICK-R UP");
            g.SetAxis(GamepadButton.RSTICK_DOWN, 4, false, true, "STICK-R DOWN");
            allGamepadMappings.Add(g);
			
            
            // == PS4 wired controller =========
            g = new GamepadMap();
            g.customMap = false;
            // Button numbers match the second Windows layout, but the trigger slots use
            // compareType 1 with compareVal -1.0, the sticks and triggers read axes 1 to 6, and on
            // the d-pad axis 8 UP is the inverted direction, with DPAD_Y inverted as well.
            g.AddName("SONY COMPUTER ENTERTAINMENT WIRELESS CONTROLLER");
            g.SetButton(GamepadButton.A, 1, 0, 0.0f, "X");
            g.SetButton(GamepadButton.B, 2, 0, 0.0f, "O");
            g.SetButton(GamepadButton.X, 0, 0, 0.0f, "SQUARE");
            g.SetButton(GamepadButton.Y, 3, 0, 0.0f, "TRIANGLE");
            g.SetButton(GamepadButton.LB, 4, 0, 0.0f, "L1");
            g.SetButton(GamepadButton.RB, 5, 0, 0.0f, "R1");
            g.SetButton(GamepadButton.L3, 10, 0, 0.0f, "L3");
            g.SetButton(GamepadButton.R3, 11, 0, 0.0f, "R3");
            g.SetButton(GamepadButton.START, 9, 0, 0.0f, "OPTIONS");
            g.SetButton(GamepadButton.BACK, 8, 0, 0.0f, "SHARE");
            g.SetButton(GamepadButton.LT, 6, 1, -1.0f, "L2"); //LT and RT are mapped are axis 
            g.SetButton(GamepadButton.RT, 7, 1, -1.0f, "R2");
            g.SetButton(GamepadButton.DPAD_LEFT, -20, 1, 0.0f, "DPAD LEFT");
            g.SetButton(GamepadButton.DPAD_RIGHT, -20, 1, 0.0f, "DPAD RIGHT");
            g.SetButton(GamepadButton.DPAD_UP, -20, 1, 0.0f, "DPAD UP");
            g.SetButton(GamepadButton.DPAD_DOWN, -20, 1, 0.0f, "DPAD DOWN");
            g.SetButton(GamepadButton.LSTICK_LEFT, -20, 1, 0.4f, "STICK-L LEFT");
            g.SetButton(GamepadButton.LSTICK_RIGHT, -20, 1, 0.4f, "STICK-L RIGHT");
            g.SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.4f, "STICK-L UP");
            g.SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.4f, "STICK-L DOWN");
            g.SetButton(GamepadButton.RSTICK_LEFT, -20, 1, 0.4f, "STICK-R LEFT");
            g.SetButton(GamepadButton.RSTICK_RIGHT, -20, 1, 0.4f, "STICK-R RIGHT");
            g.SetButton(GamepadButton.RSTICK_UP, -20, 1, 0.4f, "STICK-R UP");
            g.SetButton(GamepadButton.RSTICK_DOWN, -20, 1, 0.4f, "STICK-R DOWN");
            g.SetAxis(GamepadButton.LSTICK_X, 1, false, false, "STICK-L");
            g.SetAxis(GamepadButton.LSTICK_Y, 2, true, false, "STICK-L");
            g.SetAxis(GamepadButton.RSTICK_X, 3, false, false, "STICK-R");
            g.SetAxis(GamepadButton.RSTICK_Y, 4, true, false, "STICK-R");
            g.SetAxis(GamepadButton.LT, 5, false, false, "LT");
            g.SetAxis(GamepadButton.RT, 6, false, false, "RT");
            g.SetAxis(GamepadButton.DPAD_LEFT, 7, true, true, "DPAD LEFT");
            g.SetAxis(GamepadButton.DPAD_RIGHT, 7, false, true, "DPAD RIGHT");
            g.SetAxis(GamepadButton.DPAD_UP, 8, true, true, "DPAD UP");
            g.SetAxis(GamepadButton.DPAD_DOWN, 8, false, true, "DPAD DOWN");
            g.SetAxis(GamepadButton.DPAD_X, 7, false, false, "DPAD");
            g.SetAxis(GamepadButton.DPAD_Y, 8, true, false, "DPAD");
            g.SetAxis(GamepadButton.LSTICK_LEFT, 1, true, true, "STICK-L LEFT");
            g.SetAxis(GamepadButton.LSTICK_RIGHT, 1, false, true, "STICK-L RIGHT");
            g.SetAxis(GamepadButton.LSTICK_UP, 2, true, true, "STICK-L UP");
            g.SetAxis(GamepadButton.LSTICK_DOWN, 2, false, true, "STICK-L DOWN");
            g.SetAxis(GamepadButton.RSTICK_LEFT, 3, true, true, "STICK-R LEFT");
            g.SetAxis(GamepadButton.RSTICK_RIGHT, 3, false, true, "STICK-R RIGHT");
            g.SetAxis(GamepadButton.RSTICK_UP, 4, true, true, "STICK-R UP");
            g.SetAxis(GamepadButton.RSTICK_DOWN, 4, false, true, "STICK-R DOWN");
            allGamepadMappings.Add(g);

		}
		
		else if (IsAndroid())
		{
			// From here on GetButtonIndex, GetAxisName and GetButtonImage ignore pad names and use
			// this layout at index 0 together with the ouyaSet images.
			Ginput.ouya = true;
			
			g = new GamepadMap();
			g.customMap = false;
			// The name is never compared in Ginput.ouya mode, since lookups go straight to index
			// 0.
			g.AddName("~");
			g.SetButton(GamepadButton.A, 0, 0, 0.0f, "O");
			g.SetButton(GamepadButton.B, 1, 0, 0.0f, "A");
			g.SetButton(GamepadButton.X, 3, 0, 0.0f, "U");
			g.SetButton(GamepadButton.Y, 4, 0, 0.0f, "Y");
			g.SetButton(GamepadButton.LB, 6, 0, 0.0f, "L1");
			g.SetButton(GamepadButton.RB, 7, 0, 0.0f, "R1");
			g.SetButton(GamepadButton.L3, 13, 0, 0.0f, "L3");
			g.SetButton(GamepadButton.R3, 14, 0, 0.0f, "R3");
			g.SetButton(GamepadButton.START, 7, 0, 0.0f, "");
			g.SetButton(GamepadButton.BACK, 6, 0, 0.0f, "");
			g.SetButton(GamepadButton.LT, -20, 1, 0.4f, "L2");
			g.SetButton(GamepadButton.RT, -20, 1, 0.4f, "R2");
			g.SetButton(GamepadButton.DPAD_LEFT, 999, 1, 0.0f, "DPAD LEFT");
			g.SetButton(GamepadButton.DPAD_RIGHT, 999, 1, 0.0f, "DPAD RIGHT");
			g.SetButton(GamepadButton.DPAD_UP, 999, 1, 0.0f, "DPAD UP");
			g.SetButton(GamepadButton.DPAD_DOWN, 999, 1, 0.0f, "DPAD DOWN");
			// Stick directions here carry compareVal 0.6 where the desktop layouts use 0.4.
			g.SetButton(GamepadButton.LSTICK_LEFT, -20, 1, 0.6f, "STICK-L LEFT");
			g.SetButton(GamepadButton.LSTICK_RIGHT, -20, 1, 0.6f, "STICK-L RIGHT");
			g.SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.6f, "STICK-L UP");
			g.SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.6f, "STICK-L DOWN");
			g.SetButton(GamepadButton.RSTICK_LEFT, -20, 1, 0.6f, "STICK-R LEFT");
			g.SetButton(GamepadButton.RSTICK_RIGHT, -20, 1, 0.6f, "STICK-R RIGHT");
			g.SetButton(GamepadButton.RSTICK_UP, -20, 1, 0.6f, "STICK-R UP");
			g.SetButton(GamepadButton.RSTICK_DOWN, -20, 1, 0.6f, "STICK-R DOWN");
			// HOME is set only in this layout; in every other layout its slot stays empty.
			g.SetButton(GamepadButton.HOME, -10, 0, 0.0f, "SYSTEM");
			g.SetAxis(GamepadButton.LSTICK_X, 1, false, false, "STICK-L");
			g.SetAxis(GamepadButton.LSTICK_Y, 2, true, false, "STICK-L");
			g.SetAxis(GamepadButton.RSTICK_X, 3, false, false, "STICK-R");
			g.SetAxis(GamepadButton.RSTICK_Y, 4, true, false, "STICK-R");
			// Triggers read axes 7 and 8 here and the d-pad axes 5 and 6.
			g.SetAxis(GamepadButton.LT, 7, false, false, "L2");
			g.SetAxis(GamepadButton.RT, 8, false, false, "R2");
			g.SetAxis(GamepadButton.DPAD_LEFT, 5, true, true, "DPAD LEFT");
			g.SetAxis(GamepadButton.DPAD_RIGHT, 5, false, true, "DPAD RIGHT");
			g.SetAxis(GamepadButton.DPAD_UP, 6, false, true, "DPAD UP");
			g.SetAxis(GamepadButton.DPAD_DOWN, 6, true, true, "DPAD DOWN");
			g.SetAxis(GamepadButton.DPAD_X, 5, false, false, "DPAD");
			g.SetAxis(GamepadButton.DPAD_Y, 6, false, false, "DPAD");
			g.SetAxis(GamepadButton.LSTICK_LEFT, 1, true, true, "STICK-L LEFT");
			g.SetAxis(GamepadButton.LSTICK_RIGHT, 1, false, true, "STICK-L RIGHT");
			g.SetAxis(GamepadButton.LSTICK_UP, 2, true, true, "STICK-L UP");
			g.SetAxis(GamepadButton.LSTICK_DOWN, 2, false, true, "STICK-L DOWN");
			g.SetAxis(GamepadButton.RSTICK_LEFT, 3, true, true, "STICK-R LEFT");
			g.SetAxis(GamepadButton.RSTICK_RIGHT, 3, false, true, "STICK-R RIGHT");
			g.SetAxis(GamepadButton.RSTICK_UP, 4, true, true, "STICK-R UP");
			g.SetAxis(GamepadButton.RSTICK_DOWN, 4, false, true, "STICK-R DOWN");
			allGamepadMappings.Add(g);
		}

        // Custom layouts are appended after the built-in ones on every platform, including those
        // that got no built-in layouts.
        LoadCustomMappings();
    }


    /// <summary>
    /// Returns the button entry for gpButton from the layout matching gamepadName, building the
    /// table on first use. The pad name is upper-cased and the list searched from the end, so a
    /// custom layout added after a built-in one with the same name wins. With no match it returns
    /// an entry with NOBUTTON and index -1, the same shape as an unset slot.
    /// </summary>
    public static ButtonID GetButtonIndex(GamepadButton gpButton, string gamepadName)
    {
        Init();
		if (Ginput.ouya)
		{
			// Index 0 is the Android built-in layout, because Init adds it before any custom
			// layout.
			return allGamepadMappings[0].buttons[(int) gpButton];
		}
        for (int i = allGamepadMappings.Count-1; i >= 0; i--)
        {
            for (int j = 0; j < allGamepadMappings[i].names.Count; j++)
            {
                // gamepadName must not be null, since ToUpper is called on it for every stored
                // name compared.
                if(allGamepadMappings[i].names[j] == gamepadName.ToUpper())
                {
                    return allGamepadMappings[i].buttons[(int)gpButton];
                }
            }
        }

        return new ButtonID() { button = GamepadButton.NOBUTTON, index = -1, compareType = 0, compareVal = 0 };
    }

    /// <summary>
    /// Finds the axis entry the same way as GetButtonIndex and, before returning it, stamps its
    /// name with the Input Manager axis for this slot. Example: slot 2 and a stored axisIndex of 5
    /// give "Joy2 Axis 5"; an entry with axisIndex -1 gives "Joy2 Axis -1" and keeps nonExistant
    /// true. The name is written into the stored layout through the shared array, so it stays until
    /// a later call stamps it again.
    /// </summary>
    public static AxisID GetAxisName(GamepadButton gpButton, string gamepadName, int slot)
    {
        Init();
		if (Ginput.ouya)
		{
			// In Ginput.ouya mode no name is stamped, so the returned name is whatever the entry
			// already holds.
			return allGamepadMappings[0].axis[(int) gpButton];
		}
        for (int i = allGamepadMappings.Count-1; i >= 0; i--)
        {
            for (int j = 0; j < allGamepadMappings[i].names.Count; j++)
            {
                if (allGamepadMappings[i].names[j] == gamepadName.ToUpper())
                {
                    allGamepadMappings[i].axis[(int)gpButton].name = string.Format("Joy{0} Axis {1}", slot, allGamepadMappings[i].axis[(int)gpButton].axisIndex);
                    return allGamepadMappings[i].axis[(int)gpButton];
                }
            }
        }

        // The fallback marks the axis absent with axisIndex -1, like an unset slot.
        return new AxisID() { button = GamepadButton.NOBUTTON, axisIndex = -1, invert = false, nonExistant = true, clamp = false };
    }

    /// <summary>
    /// Returns a label for gpButton from the last layout in the list, whatever pad is attached, so
    /// the most recently appended custom layout supplies it. The button display name is preferred,
    /// the axis display name is the fallback, and "?" comes back when neither is set or the table
    /// is not built yet; it does not call Init.
    /// </summary>
    public static string GetButtonName(GamepadButton gpButton)
    {
        string s = "?";
        if (allGamepadMappings != null && allGamepadMappings.Count > 0) 
        {
            int i = allGamepadMappings.Count - 1;

            if (allGamepadMappings[i].buttons[(int)gpButton].displayName != null && allGamepadMappings[i].buttons[(int)gpButton].displayName.Length > 0) { s = allGamepadMappings[i].buttons[(int)gpButton].displayName; }
            // Reached only when the button label is missing; e.g. an axis set by SetCustomAxis on
            // a button other than the two stick directions gets an empty display name, so on a
            // layout from NewEmptyMap the result stays "?".
            if ((s == "?") && (allGamepadMappings[i].axis[(int)gpButton].displayName != null && allGamepadMappings[i].axis[(int)gpButton].displayName.Length > 0)) { s = allGamepadMappings[i].axis[(int)gpButton].displayName; }
        }
        return s;
    }
	

    /// <summary>
    /// Picks a texture for gpButton from the GinputImageRefereces components on one shared instance
    /// of imgRefPrefab. Outside Ginput.ouya mode a pad-specific set wins when one of its padNames
    /// is a built-in layout name and also, upper-cased, the name of a connected joystick; otherwise
    /// the default set's image is used. In Ginput.ouya mode only the ouyaSet components are
    /// consulted. With several qualifying sets the last component wins, and null comes back when
    /// none has an image for the button.
    /// </summary>
    public static Texture2D GetButtonImage(GamepadButton gpButton, GameObject imgRefPrefab)
    {
        Texture2D img = null;

        if (buttonImageReferences == null)
        {
            // Made once and marked DontDestroyOnLoad so later scenes reuse the same instance; the
            // prefab argument matters only on the first call.
            buttonImageReferences = GameObject.Instantiate(imgRefPrefab);
            GameObject.DontDestroyOnLoad(buttonImageReferences);
        }


        if (!Ginput.ouya)
        {
            bool foundSpecific = false;

            GinputImageRefereces[] imgr = buttonImageReferences.GetComponents<GinputImageRefereces>();

            foreach (GinputImageRefereces i in imgr)
            {
                // Each component's images array is indexed by (int)gpButton, like the layout
                // tables, and a null image means the set has nothing for that button.
                if (!i.defaultSet && !i.ouyaSet && (i.images[(int)gpButton] != null))
                {
                    bool setThisButton = false;
                    if (allGamepadMappings != null)
                    {
                        for (int z = 0; z < allGamepadMappings.Count; z++)
                        {
                            for (int j = 0; j < allGamepadMappings[z].names.Count; j++)
                            {
                                for (int k = 0; k < i.padNames.Length; k++)
                                {
                                    // Only built-in layout names count, so a custom layout alone
                                    // never selects pad-specific images. padNames are compared as
                                    // stored against layout names and against upper-cased joystick
                                    // names, so they have to be upper case to match.
                                    if (allGamepadMappings[z].names[j] == i.padNames[k] && !allGamepadMappings[z].customMap)
                                    {
                                        //now check that an attached joystick has the same name as the stored one
                                        string[] names = Input.GetJoystickNames();
                                        // Any connected joystick with that name qualifies; the
                                        // check is not tied to a particular joystick slot.
                                        bool haveSame = false;
                                        for (int a = 0; a < names.Length; a++)
										{
											if (i.padNames[k] == names[a].ToUpper())
											{
												haveSame = true;
											}
										}
										if (haveSame) {setThisButton = true; }
                                    }
                                }
                            }
                        }
                    }
                    // A later qualifying component overwrites img, so the last one in component
                    // order wins.
                    if (setThisButton)
                    {
                        img = i.images[(int)gpButton];
                        foundSpecific = true;
                    }
                }
            }
            
            // Falls back to the default set; again the last default component holding an image for
            // the button wins.
            if (!foundSpecific)
            {
                GinputImageRefereces[] imgs = buttonImageReferences.GetComponents<GinputImageRefereces>();

                foreach (GinputImageRefereces i in imgs)
                {
                    if (i.defaultSet && (i.images[(int)gpButton] != null))
                    {
                        img = i.images[(int)gpButton];
                    }
                }
            }
        }
		
		// Default and pad-specific sets are skipped entirely in this mode.
		if (Ginput.ouya)
        {
            GinputImageRefereces[] imgs = buttonImageReferences.GetComponents<GinputImageRefereces>();
            foreach (GinputImageRefereces i in imgs)
            {
                if (i.ouyaSet && (i.images[(int)gpButton] != null))
                {
                    img = i.images[(int)gpButton];
                }
            }
	        return img;
        }
        
        return img;
    }


    
    /// <summary>
    /// Polls raw buttons 0 to 19 on joystick slotIndex and, on the first one pressed down this
    /// frame, clears that number from the layout's other slots and assigns it to settingButton with
    /// compareType 0. Returns true once a button was taken and false otherwise, so a remap screen
    /// calls it every frame until it returns true. Example: slotIndex 1 checks Joystick1Button0
    /// through Joystick1Button19, and pressing button 3 stores index 3.
    /// </summary>
    public static bool SetCustomButton(int mapIndex, GamepadButton settingButton, int slotIndex, string buttonDisplayName)
    {
        //this function goes through (joy_buttoncode) and detects which one has been pressed
        for (int i = 0; i <= 19; i++)
        {
            string buttonCode = string.Format("Joystick{0}Button{1}", slotIndex, i);
            // Enum.Parse throws when the built name is not a KeyCode member, so slotIndex must be
            // one of the joystick numbers KeyCode defines.
            if (!string.IsNullOrEmpty(buttonCode) && Input.GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), buttonCode)))
            {
                // Runs before the assignment so the raw number ends up on settingButton alone
                // rather than on two slots at once.
                RemoveDuplicateButtonMaps(mapIndex, settingButton, i);
                // The list indexer returns a copy of the layout, but SetButton writes into the
                // shared buttons array, so the change lands in the stored layout.
                allGamepadMappings[mapIndex].SetButton(settingButton, i, 0, 0.0f, buttonDisplayName);
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Resets every slot other than clearingButton's own that uses buttonIndex, so one raw button
    /// drives at most one GamepadButton in this layout. Example: if A already holds 3 and 3 is now
    /// being assigned to B, the A slot becomes NOBUTTON with index -1.
    /// </summary>
    static void RemoveDuplicateButtonMaps(int mapIndex, GamepadButton clearingButton, int buttonIndex)
    {
        for (int i = 0; i < allGamepadMappings[mapIndex].buttons.Length; i++)
        {
            if ((clearingButton != (GamepadButton)(i)) && (buttonIndex == allGamepadMappings[mapIndex].buttons[i].index))
            {
                // Replaced with a fresh entry through the shared array, so the stored layout sees
                // the cleared slot.
                allGamepadMappings[mapIndex].buttons[i] = new ButtonID();
                allGamepadMappings[mapIndex].buttons[i].button = GamepadButton.NOBUTTON;
                allGamepadMappings[mapIndex].buttons[i].index = -1;
                allGamepadMappings[mapIndex].buttons[i].compareType = 0;
                allGamepadMappings[mapIndex].buttons[i].compareVal = 0.0f;
            }
        }
    }




    /// <summary>
    /// Reads the raw value of axes 1 to 10 of joystick slotIndex into a 10-element array where
    /// element i holds axis i+1, e.g. vals[0] is "Joy1 Axis 1" for slot 1. A caller that finds the
    /// moved axis at element k passes k to SetCustomAxis, which adds 1 back.
    /// </summary>
    public static float[] GetAxisStates(int slotIndex)
    {
        //input manager contains all 10 axis even if not used
        float[] vals = new float[10];
        for (int i = 0; i < vals.Length; i++)
        {
            string axisCode = string.Format("Joy{0} Axis {1}", slotIndex, (i+1));
            vals[i] = Input.GetAxisRaw(axisCode);
        }

        return vals;
    }


    /// <summary>
    /// Returns {invert, clamp} for the axis slot whose stored button equals axisButton, both false
    /// when none matches. It scans all 32 slots, so if several matched the last one would win.
    /// </summary>
    public static bool[] GetMappedAxisData(int mapIndex, GamepadButton axisButton)
    {
        bool[] v = new bool[2];

        for (int i = 0; i < allGamepadMappings[mapIndex].axis.Length; i++)
        {
			
            if (allGamepadMappings[mapIndex].axis[i].button == axisButton)
            {
                v[0] = allGamepadMappings[mapIndex].axis[i].invert;
                v[1] = allGamepadMappings[mapIndex].axis[i].clamp;
            }
        }
        return v;
    }

    /// <summary>
    /// Assigns Input Manager axis axisIndex + 1 to settingButton with no invert, no clamp and no
    /// display name; the 0-based axisIndex is the element number from GetAxisStates, so element 2
    /// becomes axis 3. For LSTICK_LEFT and LSTICK_UP the one axis is then split into both
    /// directions plus the whole-axis entry, and their button slots are reset; other buttons get
    /// only the plain entry.
    /// </summary>
    public static void SetCustomAxis(int mapIndex, GamepadButton settingButton, int slotIndex, int axisIndex, bool invert)
    {
		
        RemoveDuplicateAxisMaps(mapIndex, settingButton, axisIndex + 1);

        allGamepadMappings[mapIndex].SetAxis(settingButton, axisIndex + 1, false, false, "");

        if (settingButton == GamepadButton.LSTICK_LEFT)
        {
            // Trace with axisIndex 0 and invert false: LSTICK_LEFT gets axis 1 uninverted and
            // LSTICK_RIGHT axis 1 inverted, both clamped, and the plain entry written just above
            // for LSTICK_LEFT is overwritten.
            allGamepadMappings[mapIndex].SetAxis(GamepadButton.LSTICK_LEFT, axisIndex + 1, invert, true, "STICK-L LEFT");
            allGamepadMappings[mapIndex].SetAxis(GamepadButton.LSTICK_RIGHT, axisIndex + 1, !invert, true, "STICK-L RIGHT");
            // LSTICK_X takes RIGHT's inversion while LSTICK_Y below takes UP's, so the same invert
            // argument gives opposite whole-axis inversion for X and Y.
            allGamepadMappings[mapIndex].SetAxis(GamepadButton.LSTICK_X, axisIndex + 1, !invert, false, "STICK-L");

            // Both direction button slots are rewritten to -20, compareType 1 and 0.4, the values
            // the Windows layouts give stick directions.
            allGamepadMappings[mapIndex].SetButton(GamepadButton.LSTICK_LEFT, -20, 1, 0.4f, "STICK-L LEFT");
            allGamepadMappings[mapIndex].SetButton(GamepadButton.LSTICK_RIGHT, -20, 1, 0.4f, "STICK-L RIGHT");
        }

        if (settingButton == GamepadButton.LSTICK_UP)
        {
            allGamepadMappings[mapIndex].SetAxis(GamepadButton.LSTICK_UP, axisIndex + 1, invert, true, "STICK-L UP");
            allGamepadMappings[mapIndex].SetAxis(GamepadButton.LSTICK_DOWN, axisIndex + 1, !invert, true, "STICK-L DOWN");
            allGamepadMappings[mapIndex].SetAxis(GamepadButton.LSTICK_Y, axisIndex + 1, invert, false, "STICK-L");

            allGamepadMappings[mapIndex].SetButton(GamepadButton.LSTICK_UP, -20, 1, 0.4f, "STICK-L UP");
            allGamepadMappings[mapIndex].SetButton(GamepadButton.LSTICK_DOWN, -20, 1, 0.4f, "STICK-L DOWN");
        }
    }

    static void RemoveDuplicateAxisMaps(int mapIndex, GamepadButton clearingButton, int axisIndex)
    {
    }


    /// <summary>
    /// Changes only invert and clamp on settingButton's existing axis slot, keeping its axis
    /// number; the display name is cleared to empty and nonExistant is recomputed from the kept
    /// number, so a slot that was never mapped stays absent.
    /// </summary>
    public static void UpdateCustomAxisData(int mapIndex, GamepadButton settingButton, bool invert, bool clamp)
    {
        allGamepadMappings[mapIndex].SetAxis(settingButton, allGamepadMappings[mapIndex].axis[(int)settingButton].axisIndex, invert, clamp, "");
    }


    #endregion
}
