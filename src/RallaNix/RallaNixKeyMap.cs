/*
 * Two static tables turn a key index into a Unity KeyCode and the text to show for that key, with
 * QWERTY, Azerty and Dvorak variants side by side. Each row has twelve boxed cells in three groups
 * of four: the KeyCode, its int value, a short label and a long label. The column for a field is
 * layout times four plus field number, with QWERTY = 0, Azerty = 1 and Dvorak = 2. The hex note
 * after a row gives its index, so row 4 is the A key. map_win and map_mac share this shape, and
 * callers cast each cell they read.
 */
using UnityEngine;
using System;

namespace RallaNix
{
    /// <summary>
    /// Holds the two lookup tables as public static fields, so every reader shares the same arrays
    /// and any write to a cell is seen everywhere. Both tables have 335 rows, indexed 0 to 0x14E,
    /// and 12 columns. A row or column outside that range throws IndexOutOfRangeException. Worked
    /// example: map_win[8, 1*4+0] is the Azerty KeyCode on row 8, which is KeyCode.E. map_win[8,
    /// 2*4+2] is the Dvorak short label on the same row, which is ".". Rows with no key hold
    /// KeyCode.None and empty labels.
    /// </summary>
    public class RallaNixKeyMap
    {

        /// <summary>
        /// The constructor does nothing because all data lives in the static tables. They are read
        /// as RallaNixKeyMap.map_win or RallaNixKeyMap.map_mac without an instance, and an instance
        /// holds no state of its own.
        /// </summary>
        public RallaNixKeyMap() { }

        //                              QWERTY       QWERTY     QWERTY_name       QWERTY_Name Azerty     Azerty     Azerty_name       Azerty_Name       Dvorak     Dvorak     Dvorak_name       Dvorak_Name 
        public static object[,] map_win = new object[,]{
		{KeyCode.None, 255,    "Off",    "Off",   KeyCode.None,   255, "Off", "Off",   KeyCode.None,   255, "Off", "Off"	},//0
                                                                                                              
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   255, "", "",   KeyCode.None,   255, "", ""	},//1
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   255, "", "",   KeyCode.None,   255, "", ""	},//2
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   255, "", "",   KeyCode.None,   255, "", ""	},		
		{KeyCode.A, (int)KeyCode.A,    "A", "A",   KeyCode.Q,   (int)KeyCode.Q, "Q", "Q",   KeyCode.A,   (int)KeyCode.A, "A", "A"	},//4
		{KeyCode.B, (int)KeyCode.B,    "B", "B",   KeyCode.B,   (int)KeyCode.B, "B", "B",   KeyCode.X,   (int)KeyCode.X, "X", "X"	},//5
		{KeyCode.C, (int)KeyCode.C,    "C", "C",   KeyCode.C,   (int)KeyCode.C, "C", "C",   KeyCode.J,   (int)KeyCode.J, "J", "J"	},//6
                                                                                                             
		{KeyCode.D, (int)KeyCode.D,    "D", "D",   KeyCode.D,   (int)KeyCode.D, "D", "D",   KeyCode.E,   (int)KeyCode.E, "E", "E"	},//7
		{KeyCode.E, (int)KeyCode.E,    "E", "E",   KeyCode.E,   (int)KeyCode.E, "E", "E",   KeyCode.Period,   (int)KeyCode.Period, ".", "Period"	},
		{KeyCode.F, (int)KeyCode.F,    "F", "F",   KeyCode.F,   (int)KeyCode.F, "F", "F",   KeyCode.U,   (int)KeyCode.U, "U", "U"	},
		{KeyCode.G, (int)KeyCode.G,    "G", "G",   KeyCode.G,   (int)KeyCode.G, "G", "G",   KeyCode.I,   (int)KeyCode.I, "I", "I"	},		
		{KeyCode.H, (int)KeyCode.H,    "H", "H",   KeyCode.H,   (int)KeyCode.H, "H", "H",   KeyCode.D,   (int)KeyCode.D, "D", "D"	},			
		{KeyCode.I, (int)KeyCode.I,    "I", "I",   KeyCode.I,   (int)KeyCode.I, "I", "I",   KeyCode.C,   (int)KeyCode.C, "C", "C"	},		
		{KeyCode.J, (int)KeyCode.J,    "J", "J",   KeyCode.J,   (int)KeyCode.J, "J", "J",   KeyCode.H,   (int)KeyCode.H, "H", "H"	},									
                                                                                                              
		{KeyCode.K, (int)KeyCode.K,    "K", "K",   KeyCode.K,   (int)KeyCode.K, "K", "K",   KeyCode.T,   (int)KeyCode.T, "T", "T"	},// E
		{KeyCode.L, (int)KeyCode.L,    "L", "L",   KeyCode.L,   (int)KeyCode.L, "L", "L",   KeyCode.N,   (int)KeyCode.N, "N", "N"	},
		{KeyCode.M, (int)KeyCode.M,    "M", "M",   KeyCode.Comma,  (int)KeyCode.Comma, ",", "Comma",   KeyCode.M,   (int)KeyCode.M, "M", "M"	},
		{KeyCode.N, (int)KeyCode.N,    "N", "N",   KeyCode.N,   (int)KeyCode.N, "N", "N",   KeyCode.B,   (int)KeyCode.B, "B", "B"	},
		{KeyCode.O, (int)KeyCode.O,    "O", "O",   KeyCode.O,   (int)KeyCode.O, "O", "O",   KeyCode.R,   (int)KeyCode.R, "R", "R"	},
		{KeyCode.P, (int)KeyCode.P,    "P", "P",   KeyCode.P,   (int)KeyCode.P, "P", "P",   KeyCode.L,   (int)KeyCode.L, "L", "L"	},
		{KeyCode.Q, (int)KeyCode.Q,    "Q", "Q",   KeyCode.A,   (int)KeyCode.A, "A", "A",   KeyCode.Quote,   (int)KeyCode.Quote, "'", "Quote"	},
		{KeyCode.R, (int)KeyCode.R,    "R", "R",   KeyCode.R,  (int)KeyCode.R, "R", "R",   KeyCode.P,   (int)KeyCode.P, "P", "P"	},
		{KeyCode.S, (int)KeyCode.S,    "S", "S",   KeyCode.S,  (int)KeyCode.S, "S", "S",   KeyCode.O,   (int)KeyCode.O, "O", "O"	},
		{KeyCode.T, (int)KeyCode.T,    "T", "T",   KeyCode.T,  (int)KeyCode.T, "T", "T",   KeyCode.Y,   (int)KeyCode.Y, "Y", "Y"	},
		{KeyCode.U, (int)KeyCode.U,    "U", "U",   KeyCode.U,  (int)KeyCode.U, "U", "U",   KeyCode.G,   (int)KeyCode.G, "G", "G"	},
		{KeyCode.V, (int)KeyCode.V,    "V", "V",   KeyCode.V,  (int)KeyCode.V, "V", "V",   KeyCode.K,   (int)KeyCode.K, "K", "K"	},
		{KeyCode.W, (int)KeyCode.W,    "W", "W",   KeyCode.Z,  (int)KeyCode.Z, "Z", "Z",   KeyCode.Comma,   (int)KeyCode.Comma, ",", "Comma"	},
		{KeyCode.X, (int)KeyCode.X,    "X", "X",   KeyCode.X,  (int)KeyCode.X, "X", "X",   KeyCode.Q,   (int)KeyCode.Q, "Q", "Q"	},
		{KeyCode.Y, (int)KeyCode.Y,    "Y", "Y",   KeyCode.Y,  (int)KeyCode.Y, "Y", "Y",   KeyCode.F,   (int)KeyCode.F, "F", "F"	},
		{KeyCode.Z, (int)KeyCode.Z,    "Z", "Z",   KeyCode.W,  (int)KeyCode.W, "W", "W",   KeyCode.Semicolon,   (int)KeyCode.Semicolon, ";", "Semicolon"	},// 1D
                                                                                                          
		{KeyCode.Alpha1, (int)KeyCode.Alpha1,    "1", "Num1",   KeyCode.Ampersand,  (int)KeyCode.Ampersand, "&", "&",   KeyCode.Alpha1,  (int)KeyCode.Alpha1, "1", "Num1"	},// 1E
		{KeyCode.Alpha2, (int)KeyCode.Alpha2,    "2", "Num2",   KeyCode.None,  255, "é", "é",   KeyCode.Alpha2,  (int)KeyCode.Alpha2, "2", "Num2"	},
		{KeyCode.Alpha3, (int)KeyCode.Alpha3,    "3", "Num3",   KeyCode.DoubleQuote,  (int)KeyCode.DoubleQuote, "\"", "Quotes",   KeyCode.Alpha3,  (int)KeyCode.Alpha3, "3", "Num3"	},
		{KeyCode.Alpha4, (int)KeyCode.Alpha4,    "4", "Num4",   KeyCode.Quote,  (int)KeyCode.Quote, "'", "Quote",   KeyCode.Alpha4,  (int)KeyCode.Alpha4, "4", "Num4"	},
		{KeyCode.Alpha5, (int)KeyCode.Alpha5,    "5", "Num5",   KeyCode.LeftParen,  (int)KeyCode.LeftParen, "(", "(",   KeyCode.Alpha5,  (int)KeyCode.Alpha5, "5", "Num5"	},
		{KeyCode.Alpha6, (int)KeyCode.Alpha6,    "6", "Num6",   KeyCode.Minus,  (int)KeyCode.Minus, "-", "Minus",   KeyCode.Alpha6,  (int)KeyCode.Alpha6, "6", "Num6"	},
		{KeyCode.Alpha7, (int)KeyCode.Alpha7,    "7", "Num7",   KeyCode.None,  0, "è", "è",   KeyCode.Alpha7,  (int)KeyCode.Alpha7, "7", "Num7"	},
		{KeyCode.Alpha8, (int)KeyCode.Alpha8,    "8", "Num8",   KeyCode.Underscore,  (int)KeyCode.Underscore, "_", "Underscore",   KeyCode.Alpha8,  (int)KeyCode.Alpha8, "8", "Num8"	},
		{KeyCode.Alpha9, (int)KeyCode.Alpha9,    "9", "Num9",   KeyCode.None,  0, "ç", "ç",   KeyCode.Alpha9,  (int)KeyCode.Alpha9, "9", "Num9"	},
		{KeyCode.Alpha0, (int)KeyCode.Alpha0,    "0", "Num0",   KeyCode.None,  0, "à", "à",   KeyCode.Alpha0,  (int)KeyCode.Alpha0, "0", "Num0"	},// 27
                                                                                                              
		{KeyCode.Return, (int)KeyCode.Return,    "Enter", "Enter",   KeyCode.Return, (int)KeyCode.Return, "Enter", "Enter",   KeyCode.Return, (int)KeyCode.Return, "Enter", "Enter"	},// 28
		{KeyCode.Escape, (int)KeyCode.Escape,    "Esc", "Esc",   KeyCode.Escape, (int)KeyCode.Escape, "Esc", "Esc",   KeyCode.Escape, (int)KeyCode.Escape, "Esc", "Esc"	},// 29
		{KeyCode.Backspace, (int)KeyCode.Backspace,    "Back", "Backspace",   KeyCode.Backspace, (int)KeyCode.Backspace, "Back", "Backspace",   KeyCode.Backspace, (int)KeyCode.Backspace, "Back", "Backspace"},// 2A
		{KeyCode.Tab, (int)KeyCode.Tab,    "Tab", "Tab",   KeyCode.Tab, (int)KeyCode.Tab, "Tab", "Tab",   KeyCode.Tab, (int)KeyCode.Tab, "Tab", "Tab"	},// 2B
		{KeyCode.Space, (int)KeyCode.Space,    "Space", "Space",   KeyCode.Space, (int)KeyCode.Space, "Space", "Space",   KeyCode.Space, (int)KeyCode.Space, "Space", "Space"	},// 2C
		{KeyCode.Minus, (int)KeyCode.Minus,    "-", "Minus",   KeyCode.RightParen, (int)KeyCode.RightParen, ")", ")",   KeyCode.LeftBracket, (int)KeyCode.LeftBracket, "[", "["	},//   2D
                                                                                                              
		{KeyCode.Equals, (int)KeyCode.Equals,    "=", "Equals",   KeyCode.Equals, (int)KeyCode.Equals, "=", "Equals",   KeyCode.RightBracket, (int)KeyCode.RightBracket, "]", "]"	},//2E
		{KeyCode.LeftBracket, (int)KeyCode.LeftBracket,    "[", "Left Bracket",   KeyCode.Caret, (int)KeyCode.Caret, "^", "^",   KeyCode.Slash, (int)KeyCode.Slash, "/", "/"	},// 2F
		{KeyCode.RightBracket, (int)KeyCode.RightBracket,    "]", "Right Bracket",   KeyCode.Dollar, (int)KeyCode.Dollar, "$", "$",   KeyCode.Equals, (int)KeyCode.Equals, "=", "="	},// 30
		{KeyCode.Backslash, (int)KeyCode.Backslash,    "\\", "Backslash",   KeyCode.Asterisk, (int)KeyCode.Asterisk, "*", "*",   KeyCode.Backslash, (int)KeyCode.Backslash, "\\", "Backslash"},// 31
                                                                                                               
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// NA
                                                                                                              
		{KeyCode.Semicolon, (int)KeyCode.Semicolon,    ";", "Semicolon",   KeyCode.M, (int)KeyCode.M, "M", "M",   KeyCode.S,   (int)KeyCode.S, "S", "S"	},// 33
		{KeyCode.Quote, (int)KeyCode.Quote,    "'", "Quote",   KeyCode.None,  0, "ù", "ù",   KeyCode.Minus,   (int)KeyCode.Minus, "-", "-"	},
		{KeyCode.BackQuote, (int)KeyCode.BackQuote,    "`", "Back Quote",   KeyCode.None,  0, "²", "²",   KeyCode.BackQuote,   (int)KeyCode.BackQuote, "`", "Back Quote"	},// 35	
		{KeyCode.Comma, (int)KeyCode.Comma,    ",", "Comma",   KeyCode.Semicolon,  (int)KeyCode.Semicolon, ";", ";",   KeyCode.W,   (int)KeyCode.W, "W", "W"	},
		{KeyCode.Period, (int)KeyCode.Period,    ".", "Period",   KeyCode.Colon,  (int)KeyCode.Colon, ":", ":",   KeyCode.V,   (int)KeyCode.V, "V", "V"	},
		{KeyCode.Slash, (int)KeyCode.Slash,    "/", "Slash",   KeyCode.Exclaim,  (int)KeyCode.Exclaim, "!", "!",   KeyCode.Z,   (int)KeyCode.Z, "Z", "Z"	},// 38
                                                                                                             
		{KeyCode.CapsLock, (int)KeyCode.CapsLock,    "Caps Lock", "Caps Lock",   KeyCode.CapsLock,  (int)KeyCode.CapsLock, "Caps Lock", "Caps Lock",   KeyCode.CapsLock,   (int)KeyCode.CapsLock, "Caps Lock", "Caps Lock"	},// 39
                                                                                                      
		{KeyCode.F1, (int)KeyCode.F1,    "F1", "F1",   KeyCode.F1,   (int)KeyCode.F1, "F1", "F1",   KeyCode.F1,   (int)KeyCode.F1, "F1", "F1"	},//3A
		{KeyCode.F2, (int)KeyCode.F2,    "F2", "F2",   KeyCode.F2,   (int)KeyCode.F2, "F2", "F2",   KeyCode.F2,   (int)KeyCode.F2, "F2", "F2"	},
		{KeyCode.F3, (int)KeyCode.F3,    "F3", "F3",   KeyCode.F3,   (int)KeyCode.F3, "F3", "F3",   KeyCode.F3,   (int)KeyCode.F3, "F3", "F3"	},
		{KeyCode.F4, (int)KeyCode.F4,    "F4", "F4",   KeyCode.F4,   (int)KeyCode.F4, "F4", "F4",   KeyCode.F4,   (int)KeyCode.F4, "F4", "F4"	},
		{KeyCode.F5, (int)KeyCode.F5,    "F5", "F5",   KeyCode.F5,   (int)KeyCode.F5, "F5", "F5",   KeyCode.F5,   (int)KeyCode.F5, "F5", "F5"	},
		{KeyCode.F6, (int)KeyCode.F6,    "F6", "F6",   KeyCode.F6,   (int)KeyCode.F6, "F6", "F6",   KeyCode.F6,   (int)KeyCode.F6, "F6", "F6"	},
		{KeyCode.F7, (int)KeyCode.F7,    "F7", "F7",   KeyCode.F7,   (int)KeyCode.F7, "F7", "F7",   KeyCode.F7,   (int)KeyCode.F7, "F7", "F7"	},
		{KeyCode.F8, (int)KeyCode.F8,    "F8", "F8",   KeyCode.F8,   (int)KeyCode.F8, "F8", "F8",   KeyCode.F8,   (int)KeyCode.F8, "F8", "F8"	},
		{KeyCode.F9, (int)KeyCode.F9,    "F9", "F9",   KeyCode.F9,   (int)KeyCode.F9, "F9", "F9",   KeyCode.F9,   (int)KeyCode.F9, "F9", "F9"	},
		{KeyCode.F10, (int)KeyCode.F10,    "F10", "F10",   KeyCode.F10,   (int)KeyCode.F10, "F10", "F10",   KeyCode.F10,   (int)KeyCode.F10, "F10", "F10"	},
		{KeyCode.F11, (int)KeyCode.F11,    "F11", "F11",   KeyCode.F11,   (int)KeyCode.F11, "F11", "F11",   KeyCode.F11,   (int)KeyCode.F11, "F11", "F11"	},
		{KeyCode.F12, (int)KeyCode.F12,    "F12", "F12",   KeyCode.F12,   (int)KeyCode.F12, "F12", "F12",   KeyCode.F12,   (int)KeyCode.F12, "F12", "F12"	},// 45
		{KeyCode.None, 0,    "Print", "Print Screen",   KeyCode.None, 0, "Print", "Print Screen",   KeyCode.None, 0, "Print", "Print Screen"},// 46
                                                                                                              
		{KeyCode.ScrollLock, (int)KeyCode.ScrollLock,    "Scroll", "Scroll Lock",   KeyCode.ScrollLock, (int)KeyCode.ScrollLock, "Scroll", "Scroll Lock",   KeyCode.ScrollLock, (int)KeyCode.ScrollLock, "Scroll", "Scroll Lock"},// 47
		{KeyCode.Pause, (int)KeyCode.Pause,    "Pause", "Pause",   KeyCode.Pause, (int)KeyCode.Pause, "Pause", "Pause",   KeyCode.Pause, (int)KeyCode.Pause, "Pause", "Pause"	},// 48
		{KeyCode.Insert, (int)KeyCode.Insert,    "Insert", "Insert",   KeyCode.Insert,  (int)KeyCode.Insert, "Insert", "Insert",   KeyCode.Insert,   (int)KeyCode.Insert, "Insert", "Insert"	},// 49
		{KeyCode.Home, (int)KeyCode.Home,    "Home", "Home",   KeyCode.Home,   (int)KeyCode.Home, "Home", "Home",   KeyCode.Home,   (int)KeyCode.Home, "Home", "Home"	},// 4A
		{KeyCode.PageUp, (int)KeyCode.PageUp,    "Page Up", "Page Up",   KeyCode.PageUp, (int)KeyCode.PageUp, "Page Up", "Page Up",   KeyCode.PageUp, (int)KeyCode.PageUp, "Page Up", "Page Up"	},// 4B
		{KeyCode.Delete, (int)KeyCode.Delete,    "Delete", "Delete",   KeyCode.Delete,   (int)KeyCode.Delete, "Delete", "Delete",   KeyCode.Delete,   (int)KeyCode.Delete, "Delete", "Delete"	},// 4C
		{KeyCode.End, (int)KeyCode.End,    "End", "End",   KeyCode.End, (int)KeyCode.End, "End", "End",   KeyCode.End, (int)KeyCode.End, "End", "End"	},// 4D
		{KeyCode.PageDown, (int)KeyCode.PageDown,    "Page Down", "Page Down",   KeyCode.PageDown,  (int)KeyCode.PageDown, "Page Down", "Page Down",   KeyCode.PageDown,   (int)KeyCode.PageDown, "Page Down", "Page Down"	},// 4E
		{KeyCode.RightArrow, (int)KeyCode.RightArrow,    "Right", "Right",   KeyCode.RightArrow,   (int)KeyCode.RightArrow, "Right", "Right",   KeyCode.RightArrow,   (int)KeyCode.RightArrow, "Right", "Right"	},// 4F
		{KeyCode.LeftArrow, (int)KeyCode.LeftArrow,    "Left", "Left",   KeyCode.LeftArrow,   (int)KeyCode.LeftArrow, "Left", "Left",   KeyCode.LeftArrow,   (int)KeyCode.LeftArrow, "Left", "Left"	},
		{KeyCode.DownArrow, (int)KeyCode.DownArrow,    "Down", "Down",   KeyCode.DownArrow,  (int)KeyCode.DownArrow, "Down", "Down",   KeyCode.DownArrow,   (int)KeyCode.DownArrow, "Down", "Down"	},
		{KeyCode.UpArrow, (int)KeyCode.UpArrow,    "Up", "Up",   KeyCode.UpArrow,   (int)KeyCode.UpArrow, "Up", "Up",   KeyCode.UpArrow,   (int)KeyCode.UpArrow, "Up", "Up"	},// 52
                                                                                                              
		{KeyCode.Numlock, (int)KeyCode.Numlock,    "Num Lock", "Num Lock",   KeyCode.Numlock, (int)KeyCode.Numlock, "Num Lock", "Num Lock",   KeyCode.Numlock, (int)KeyCode.Numlock, "Num Lock", "Num Lock"	},// 53
		{KeyCode.KeypadDivide, (int)KeyCode.KeypadDivide,    "/", "Keypad Divide",   KeyCode.KeypadDivide, (int)KeyCode.KeypadDivide, "/", "Keypad Divide",   KeyCode.KeypadDivide, (int)KeyCode.KeypadDivide, "/", "Keypad Divide"},// 54
		{KeyCode.KeypadMultiply, (int)KeyCode.KeypadMultiply,    "*", "Keypad Multiply",   KeyCode.KeypadMultiply, (int)KeyCode.KeypadMultiply, "*", "Keypad Multiply",   KeyCode.KeypadMultiply, (int)KeyCode.KeypadMultiply, "*", "Keypad Multiply"},// 55
		{KeyCode.KeypadMinus, (int)KeyCode.KeypadMinus,    "-", "Keypad Minus",   KeyCode.KeypadMinus, (int)KeyCode.KeypadMinus, "-", "Keypad Minus",   KeyCode.KeypadMinus, (int)KeyCode.KeypadMinus, "-", "Keypad Minus"},// 56
		{KeyCode.KeypadPlus, (int)KeyCode.KeypadPlus,    "+", "Keypad Plus",   KeyCode.KeypadPlus, (int)KeyCode.KeypadPlus, "+", "Keypad Plus",   KeyCode.KeypadPlus, (int)KeyCode.KeypadPlus, "+", "Keypad Plus"	},// 57
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 58
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 60
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 70
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 80
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 90
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// A0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// B0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// C0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// D0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// E0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// F0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// FD
		{KeyCode.None, 0,     "Mouse Scroll", "Mouse Scroll",   KeyCode.None, 0, "Mouse Scroll", "Mouse Scroll",   KeyCode.None, 0, "Mouse Scroll", "Mouse Scroll"	},// FE
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// FF
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 100
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 110
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 120
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 12D
		{KeyCode.LeftControl, (int)KeyCode.LeftControl,     "Ctrl",    "L Ctrl"   ,	KeyCode.LeftControl,    (int)KeyCode.LeftControl, "Ctrl", "L Ctrl",   KeyCode.LeftControl,    (int)KeyCode.LeftControl, "Ctrl", "L Ctrl"	},//12E
		{KeyCode.LeftShift, (int)KeyCode.LeftShift,     "Shift", "L Shift"   ,	KeyCode.LeftShift,    (int)KeyCode.LeftShift, "Shift", "L Shift",   KeyCode.LeftShift,    (int)KeyCode.LeftShift, "Shift", "L Shift"	},// 12F
		{KeyCode.LeftAlt, (int)KeyCode.LeftAlt,     "Alt", "L Alt/Opt"   ,	KeyCode.LeftAlt,    (int)KeyCode.LeftAlt, "Alt", "L Alt/Opt",   KeyCode.LeftAlt,    (int)KeyCode.LeftAlt, "Alt", "L Alt/Opt"	},// 130
		{KeyCode.LeftWindows, (int)KeyCode.LeftWindows,     "Win", "L Win/Cmd"   ,	KeyCode.LeftWindows,    (int)KeyCode.LeftWindows, "Win", "L Win/Cmd",   KeyCode.LeftWindows,    (int)KeyCode.LeftWindows, "Win", "L Win/Cmd"	},// 131
		{KeyCode.RightControl, (int)KeyCode.RightControl,     "Ctrl",    "R Ctrl"   ,	KeyCode.RightControl,    (int)KeyCode.RightControl, "Ctrl", "R Ctrl",   KeyCode.RightControl,    (int)KeyCode.RightControl, "Ctrl", "R Ctrl"	},// 132
		{KeyCode.RightShift, (int)KeyCode.RightShift,     "Shift", "R Shift"   ,	KeyCode.RightShift,    (int)KeyCode.RightShift, "Shift", "R Shift",   KeyCode.RightShift,    (int)KeyCode.RightShift, "Shift", "R Shift"	},// 133
		{KeyCode.RightAlt, (int)KeyCode.RightAlt,     "Alt", "R Alt/Opt"   ,	KeyCode.RightAlt,    (int)KeyCode.RightAlt, "Alt", "R Alt/Opt",   KeyCode.RightAlt,    (int)KeyCode.RightAlt, "Alt", "R Alt/Opt"	},// 134
		{KeyCode.RightWindows, (int)KeyCode.RightWindows,     "Win", "R Win/Cmd"   ,	KeyCode.RightWindows,    (int)KeyCode.RightWindows, "Win", "R Win/Cmd",   KeyCode.RightWindows,    (int)KeyCode.RightWindows, "Win", "R Win/Cmd"	},//135
		{KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 136
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 140
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 14D
		 {KeyCode.None, 0,     "FN","FN",   KeyCode.None,   0, "FN", "FN",   KeyCode.None,   0, "FN", "FN"	},// 14E
	};
        /// <summary>
        /// Uses the same row and column layout as map_win, so one index selects the same key on
        /// either platform. The four Alt and Windows rows differ: Alt is labelled "Opt" and "L
        /// Opt/Alt". The Windows rows become KeyCode.LeftApple and RightApple, labelled "Cmd" and
        /// "L Cmd/Win". Some Azerty cells, such as é on row 0x1F and ù on row 0x34, show a label
        /// with no KeyCode. They hold KeyCode.None with an int cell of 255 or 0, so test the
        /// KeyCode cell rather than the int. Row 0 holds "Off" with 255 in every int column.
        /// </summary>
        public static object[,] map_mac = new object[,]{
		{KeyCode.None, 255,    "Off",    "Off",   KeyCode.None,   255, "Off", "Off",   KeyCode.None,   255, "Off", "Off"	},//0
                                                                                                              
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   255, "", "",   KeyCode.None,   255, "", ""	},//1
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   255, "", "",   KeyCode.None,   255, "", ""	},//2
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   255, "", "",   KeyCode.None,   255, "", ""	},		
		{KeyCode.A, (int)KeyCode.A,    "A", "A",   KeyCode.Q,   (int)KeyCode.Q, "Q", "Q",   KeyCode.A,   (int)KeyCode.A, "A", "A"	},//4
		{KeyCode.B, (int)KeyCode.B,    "B", "B",   KeyCode.B,   (int)KeyCode.B, "B", "B",   KeyCode.X,   (int)KeyCode.X, "X", "X"	},//5
		{KeyCode.C, (int)KeyCode.C,    "C", "C",   KeyCode.C,   (int)KeyCode.C, "C", "C",   KeyCode.J,   (int)KeyCode.J, "J", "J"	},//6
                                                                                                             
		{KeyCode.D, (int)KeyCode.D,    "D", "D",   KeyCode.D,   (int)KeyCode.D, "D", "D",   KeyCode.E,   (int)KeyCode.E, "E", "E"	},//7
		{KeyCode.E, (int)KeyCode.E,    "E", "E",   KeyCode.E,   (int)KeyCode.E, "E", "E",   KeyCode.Period,   (int)KeyCode.Period, ".", "Period"	},
		{KeyCode.F, (int)KeyCode.F,    "F", "F",   KeyCode.F,   (int)KeyCode.F, "F", "F",   KeyCode.U,   (int)KeyCode.U, "U", "U"	},
		{KeyCode.G, (int)KeyCode.G,    "G", "G",   KeyCode.G,   (int)KeyCode.G, "G", "G",   KeyCode.I,   (int)KeyCode.I, "I", "I"	},		
		{KeyCode.H, (int)KeyCode.H,    "H", "H",   KeyCode.H,   (int)KeyCode.H, "H", "H",   KeyCode.D,   (int)KeyCode.D, "D", "D"	},			
		{KeyCode.I, (int)KeyCode.I,    "I", "I",   KeyCode.I,   (int)KeyCode.I, "I", "I",   KeyCode.C,   (int)KeyCode.C, "C", "C"	},		
		{KeyCode.J, (int)KeyCode.J,    "J", "J",   KeyCode.J,   (int)KeyCode.J, "J", "J",   KeyCode.H,   (int)KeyCode.H, "H", "H"	},									
                                                                                                              
		{KeyCode.K, (int)KeyCode.K,    "K", "K",   KeyCode.K,   (int)KeyCode.K, "K", "K",   KeyCode.T,   (int)KeyCode.T, "T", "T"	},// E
		{KeyCode.L, (int)KeyCode.L,    "L", "L",   KeyCode.L,   (int)KeyCode.L, "L", "L",   KeyCode.N,   (int)KeyCode.N, "N", "N"	},
		{KeyCode.M, (int)KeyCode.M,    "M", "M",   KeyCode.Comma,  (int)KeyCode.Comma, ",", "Comma",   KeyCode.M,   (int)KeyCode.M, "M", "M"	},
		{KeyCode.N, (int)KeyCode.N,    "N", "N",   KeyCode.N,   (int)KeyCode.N, "N", "N",   KeyCode.B,   (int)KeyCode.B, "B", "B"	},
		{KeyCode.O, (int)KeyCode.O,    "O", "O",   KeyCode.O,   (int)KeyCode.O, "O", "O",   KeyCode.R,   (int)KeyCode.R, "R", "R"	},
		{KeyCode.P, (int)KeyCode.P,    "P", "P",   KeyCode.P,   (int)KeyCode.P, "P", "P",   KeyCode.L,   (int)KeyCode.L, "L", "L"	},
		{KeyCode.Q, (int)KeyCode.Q,    "Q", "Q",   KeyCode.A,   (int)KeyCode.A, "A", "A",   KeyCode.Quote,   (int)KeyCode.Quote, "'", "Quote"	},
		{KeyCode.R, (int)KeyCode.R,    "R", "R",   KeyCode.R,  (int)KeyCode.R, "R", "R",   KeyCode.P,   (int)KeyCode.P, "P", "P"	},
		{KeyCode.S, (int)KeyCode.S,    "S", "S",   KeyCode.S,  (int)KeyCode.S, "S", "S",   KeyCode.O,   (int)KeyCode.O, "O", "O"	},
		{KeyCode.T, (int)KeyCode.T,    "T", "T",   KeyCode.T,  (int)KeyCode.T, "T", "T",   KeyCode.Y,   (int)KeyCode.Y, "Y", "Y"	},
		{KeyCode.U, (int)KeyCode.U,    "U", "U",   KeyCode.U,  (int)KeyCode.U, "U", "U",   KeyCode.G,   (int)KeyCode.G, "G", "G"	},
		{KeyCode.V, (int)KeyCode.V,    "V", "V",   KeyCode.V,  (int)KeyCode.V, "V", "V",   KeyCode.K,   (int)KeyCode.K, "K", "K"	},
		{KeyCode.W, (int)KeyCode.W,    "W", "W",   KeyCode.Z,  (int)KeyCode.Z, "Z", "Z",   KeyCode.Comma,   (int)KeyCode.Comma, ",", "Comma"	},
		{KeyCode.X, (int)KeyCode.X,    "X", "X",   KeyCode.X,  (int)KeyCode.X, "X", "X",   KeyCode.Q,   (int)KeyCode.Q, "Q", "Q"	},
		{KeyCode.Y, (int)KeyCode.Y,    "Y", "Y",   KeyCode.Y,  (int)KeyCode.Y, "Y", "Y",   KeyCode.F,   (int)KeyCode.F, "F", "F"	},
		{KeyCode.Z, (int)KeyCode.Z,    "Z", "Z",   KeyCode.W,  (int)KeyCode.W, "W", "W",   KeyCode.Semicolon,   (int)KeyCode.Semicolon, ";", "Semicolon"	},// 1D
                                                                                                          
		{KeyCode.Alpha1, (int)KeyCode.Alpha1,    "1", "Num1",   KeyCode.Ampersand,  (int)KeyCode.Ampersand, "&", "&",   KeyCode.Alpha1,  (int)KeyCode.Alpha1, "1", "Num1"	},// 1E
		{KeyCode.Alpha2, (int)KeyCode.Alpha2,    "2", "Num2",   KeyCode.None,  255, "é", "é",   KeyCode.Alpha2,  (int)KeyCode.Alpha2, "2", "Num2"	},
		{KeyCode.Alpha3, (int)KeyCode.Alpha3,    "3", "Num3",   KeyCode.DoubleQuote,  (int)KeyCode.DoubleQuote, "\"", "Quotes",   KeyCode.Alpha3,  (int)KeyCode.Alpha3, "3", "Num3"	},
		{KeyCode.Alpha4, (int)KeyCode.Alpha4,    "4", "Num4",   KeyCode.Quote,  (int)KeyCode.Quote, "'", "Quote",   KeyCode.Alpha4,  (int)KeyCode.Alpha4, "4", "Num4"	},
		{KeyCode.Alpha5, (int)KeyCode.Alpha5,    "5", "Num5",   KeyCode.LeftParen,  (int)KeyCode.LeftParen, "(", "(",   KeyCode.Alpha5,  (int)KeyCode.Alpha5, "5", "Num5"	},
		{KeyCode.Alpha6, (int)KeyCode.Alpha6,    "6", "Num6",   KeyCode.Minus,  (int)KeyCode.Minus, "-", "Minus",   KeyCode.Alpha6,  (int)KeyCode.Alpha6, "6", "Num6"	},
		{KeyCode.Alpha7, (int)KeyCode.Alpha7,    "7", "Num7",   KeyCode.None,  0, "è", "è",   KeyCode.Alpha7,  (int)KeyCode.Alpha7, "7", "Num7"	},
		{KeyCode.Alpha8, (int)KeyCode.Alpha8,    "8", "Num8",   KeyCode.Underscore,  (int)KeyCode.Underscore, "_", "Underscore",   KeyCode.Alpha8,  (int)KeyCode.Alpha8, "8", "Num8"	},
		{KeyCode.Alpha9, (int)KeyCode.Alpha9,    "9", "Num9",   KeyCode.None,  0, "ç", "ç",   KeyCode.Alpha9,  (int)KeyCode.Alpha9, "9", "Num9"	},
		{KeyCode.Alpha0, (int)KeyCode.Alpha0,    "0", "Num0",   KeyCode.None,  0, "à", "à",   KeyCode.Alpha0,  (int)KeyCode.Alpha0, "0", "Num0"	},// 27
                                                                                                              
		{KeyCode.Return, (int)KeyCode.Return,    "Enter", "Enter",   KeyCode.Return, (int)KeyCode.Return, "Enter", "Enter",   KeyCode.Return, (int)KeyCode.Return, "Enter", "Enter"	},// 28
		{KeyCode.Escape, (int)KeyCode.Escape,    "Esc", "Esc",   KeyCode.Escape, (int)KeyCode.Escape, "Esc", "Esc",   KeyCode.Escape, (int)KeyCode.Escape, "Esc", "Esc"	},// 29
		{KeyCode.Backspace, (int)KeyCode.Backspace,    "Back", "Backspace",   KeyCode.Backspace, (int)KeyCode.Backspace, "Back", "Backspace",   KeyCode.Backspace, (int)KeyCode.Backspace, "Back", "Backspace"},// 2A
		{KeyCode.Tab, (int)KeyCode.Tab,    "Tab", "Tab",   KeyCode.Tab, (int)KeyCode.Tab, "Tab", "Tab",   KeyCode.Tab, (int)KeyCode.Tab, "Tab", "Tab"	},// 2B
		{KeyCode.Space, (int)KeyCode.Space,    "Space", "Space",   KeyCode.Space, (int)KeyCode.Space, "Space", "Space",   KeyCode.Space, (int)KeyCode.Space, "Space", "Space"	},// 2C
		{KeyCode.Minus, (int)KeyCode.Minus,    "-", "Minus",   KeyCode.RightParen, (int)KeyCode.RightParen, ")", ")",   KeyCode.LeftBracket, (int)KeyCode.LeftBracket, "[", "["	},//   2D
                                                                                                              
		{KeyCode.Equals, (int)KeyCode.Equals,    "=", "Equals",   KeyCode.Equals, (int)KeyCode.Equals, "=", "Equals",   KeyCode.RightBracket, (int)KeyCode.RightBracket, "]", "]"	},//2E
		{KeyCode.LeftBracket, (int)KeyCode.LeftBracket,    "[", "Left Bracket",   KeyCode.Caret, (int)KeyCode.Caret, "^", "^",   KeyCode.Slash, (int)KeyCode.Slash, "/", "/"	},// 2F
		{KeyCode.RightBracket, (int)KeyCode.RightBracket,    "]", "Right Bracket",   KeyCode.Dollar, (int)KeyCode.Dollar, "$", "$",   KeyCode.Equals, (int)KeyCode.Equals, "=", "="	},// 30
		{KeyCode.Backslash, (int)KeyCode.Backslash,    "\\", "Backslash",   KeyCode.Asterisk, (int)KeyCode.Asterisk, "*", "*",   KeyCode.Backslash, (int)KeyCode.Backslash, "\\", "Backslash"},// 31
                                                                                                               
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// NA
                                                                                                              
		{KeyCode.Semicolon, (int)KeyCode.Semicolon,    ";", "Semicolon",   KeyCode.M, (int)KeyCode.M, "M", "M",   KeyCode.S,   (int)KeyCode.S, "S", "S"	},// 33
		{KeyCode.Quote, (int)KeyCode.Quote,    "'", "Quote",   KeyCode.None,  0, "ù", "ù",   KeyCode.Minus,   (int)KeyCode.Minus, "-", "-"	},
		{KeyCode.BackQuote, (int)KeyCode.BackQuote,    "`", "Back Quote",   KeyCode.None,  0, "²", "²",   KeyCode.BackQuote,   (int)KeyCode.BackQuote, "`", "Back Quote"	},// 35	
		{KeyCode.Comma, (int)KeyCode.Comma,    ",", "Comma",   KeyCode.Semicolon,  (int)KeyCode.Semicolon, ";", ";",   KeyCode.W,   (int)KeyCode.W, "W", "W"	},
		{KeyCode.Period, (int)KeyCode.Period,    ".", "Period",   KeyCode.Colon,  (int)KeyCode.Colon, ":", ":",   KeyCode.V,   (int)KeyCode.V, "V", "V"	},
		{KeyCode.Slash, (int)KeyCode.Slash,    "/", "Slash",   KeyCode.Exclaim,  (int)KeyCode.Exclaim, "!", "!",   KeyCode.Z,   (int)KeyCode.Z, "Z", "Z"	},// 38
                                                                                                             
		{KeyCode.CapsLock, (int)KeyCode.CapsLock,    "Caps Lock", "Caps Lock",   KeyCode.CapsLock,  (int)KeyCode.CapsLock, "Caps Lock", "Caps Lock",   KeyCode.CapsLock,   (int)KeyCode.CapsLock, "Caps Lock", "Caps Lock"	},// 39
                                                                                                      
		{KeyCode.F1, (int)KeyCode.F1,    "F1", "F1",   KeyCode.F1,   (int)KeyCode.F1, "F1", "F1",   KeyCode.F1,   (int)KeyCode.F1, "F1", "F1"	},//3A
		{KeyCode.F2, (int)KeyCode.F2,    "F2", "F2",   KeyCode.F2,   (int)KeyCode.F2, "F2", "F2",   KeyCode.F2,   (int)KeyCode.F2, "F2", "F2"	},
		{KeyCode.F3, (int)KeyCode.F3,    "F3", "F3",   KeyCode.F3,   (int)KeyCode.F3, "F3", "F3",   KeyCode.F3,   (int)KeyCode.F3, "F3", "F3"	},
		{KeyCode.F4, (int)KeyCode.F4,    "F4", "F4",   KeyCode.F4,   (int)KeyCode.F4, "F4", "F4",   KeyCode.F4,   (int)KeyCode.F4, "F4", "F4"	},
		{KeyCode.F5, (int)KeyCode.F5,    "F5", "F5",   KeyCode.F5,   (int)KeyCode.F5, "F5", "F5",   KeyCode.F5,   (int)KeyCode.F5, "F5", "F5"	},
		{KeyCode.F6, (int)KeyCode.F6,    "F6", "F6",   KeyCode.F6,   (int)KeyCode.F6, "F6", "F6",   KeyCode.F6,   (int)KeyCode.F6, "F6", "F6"	},
		{KeyCode.F7, (int)KeyCode.F7,    "F7", "F7",   KeyCode.F7,   (int)KeyCode.F7, "F7", "F7",   KeyCode.F7,   (int)KeyCode.F7, "F7", "F7"	},
		{KeyCode.F8, (int)KeyCode.F8,    "F8", "F8",   KeyCode.F8,   (int)KeyCode.F8, "F8", "F8",   KeyCode.F8,   (int)KeyCode.F8, "F8", "F8"	},
		{KeyCode.F9, (int)KeyCode.F9,    "F9", "F9",   KeyCode.F9,   (int)KeyCode.F9, "F9", "F9",   KeyCode.F9,   (int)KeyCode.F9, "F9", "F9"	},
		{KeyCode.F10, (int)KeyCode.F10,    "F10", "F10",   KeyCode.F10,   (int)KeyCode.F10, "F10", "F10",   KeyCode.F10,   (int)KeyCode.F10, "F10", "F10"	},
		{KeyCode.F11, (int)KeyCode.F11,    "F11", "F11",   KeyCode.F11,   (int)KeyCode.F11, "F11", "F11",   KeyCode.F11,   (int)KeyCode.F11, "F11", "F11"	},
		{KeyCode.F12, (int)KeyCode.F12,    "F12", "F12",   KeyCode.F12,   (int)KeyCode.F12, "F12", "F12",   KeyCode.F12,   (int)KeyCode.F12, "F12", "F12"	},// 45
		{KeyCode.None, 0,    "Print", "Print Screen",   KeyCode.None, 0, "Print", "Print Screen",   KeyCode.None, 0, "Print", "Print Screen"},// 46
                                                                                                              
		{KeyCode.ScrollLock, (int)KeyCode.ScrollLock,    "Scroll", "Scroll Lock",   KeyCode.ScrollLock, (int)KeyCode.ScrollLock, "Scroll", "Scroll Lock",   KeyCode.ScrollLock, (int)KeyCode.ScrollLock, "Scroll", "Scroll Lock"},// 47
		{KeyCode.Pause, (int)KeyCode.Pause,    "Pause", "Pause",   KeyCode.Pause, (int)KeyCode.Pause, "Pause", "Pause",   KeyCode.Pause, (int)KeyCode.Pause, "Pause", "Pause"	},// 48
		{KeyCode.Insert, (int)KeyCode.Insert,    "Insert", "Insert",   KeyCode.Insert,  (int)KeyCode.Insert, "Insert", "Insert",   KeyCode.Insert,   (int)KeyCode.Insert, "Insert", "Insert"	},// 49
		{KeyCode.Home, (int)KeyCode.Home,    "Home", "Home",   KeyCode.Home,   (int)KeyCode.Home, "Home", "Home",   KeyCode.Home,   (int)KeyCode.Home, "Home", "Home"	},// 4A
		{KeyCode.PageUp, (int)KeyCode.PageUp,    "Page Up", "Page Up",   KeyCode.PageUp, (int)KeyCode.PageUp, "Page Up", "Page Up",   KeyCode.PageUp, (int)KeyCode.PageUp, "Page Up", "Page Up"	},// 4B
		{KeyCode.Delete, (int)KeyCode.Delete,    "Delete", "Delete",   KeyCode.Delete,   (int)KeyCode.Delete, "Delete", "Delete",   KeyCode.Delete,   (int)KeyCode.Delete, "Delete", "Delete"	},// 4C
		{KeyCode.End, (int)KeyCode.End,    "End", "End",   KeyCode.End, (int)KeyCode.End, "End", "End",   KeyCode.End, (int)KeyCode.End, "End", "End"	},// 4D
		{KeyCode.PageDown, (int)KeyCode.PageDown,    "Page Down", "Page Down",   KeyCode.PageDown,  (int)KeyCode.PageDown, "Page Down", "Page Down",   KeyCode.PageDown,   (int)KeyCode.PageDown, "Page Down", "Page Down"	},// 4E
		{KeyCode.RightArrow, (int)KeyCode.RightArrow,    "Right", "Right",   KeyCode.RightArrow,   (int)KeyCode.RightArrow, "Right", "Right",   KeyCode.RightArrow,   (int)KeyCode.RightArrow, "Right", "Right"	},// 4F
		{KeyCode.LeftArrow, (int)KeyCode.LeftArrow,    "Left", "Left",   KeyCode.LeftArrow,   (int)KeyCode.LeftArrow, "Left", "Left",   KeyCode.LeftArrow,   (int)KeyCode.LeftArrow, "Left", "Left"	},
		{KeyCode.DownArrow, (int)KeyCode.DownArrow,    "Down", "Down",   KeyCode.DownArrow,  (int)KeyCode.DownArrow, "Down", "Down",   KeyCode.DownArrow,   (int)KeyCode.DownArrow, "Down", "Down"	},
		{KeyCode.UpArrow, (int)KeyCode.UpArrow,    "Up", "Up",   KeyCode.UpArrow,   (int)KeyCode.UpArrow, "Up", "Up",   KeyCode.UpArrow,   (int)KeyCode.UpArrow, "Up", "Up"	},// 52
                                                                                                              
		{KeyCode.Numlock, (int)KeyCode.Numlock,    "Num Lock", "Num Lock",   KeyCode.Numlock, (int)KeyCode.Numlock, "Num Lock", "Num Lock",   KeyCode.Numlock, (int)KeyCode.Numlock, "Num Lock", "Num Lock"	},// 53
		{KeyCode.KeypadDivide, (int)KeyCode.KeypadDivide,    "/", "Keypad Divide",   KeyCode.KeypadDivide, (int)KeyCode.KeypadDivide, "/", "Keypad Divide",   KeyCode.KeypadDivide, (int)KeyCode.KeypadDivide, "/", "Keypad Divide"},// 54
		{KeyCode.KeypadMultiply, (int)KeyCode.KeypadMultiply,    "*", "Keypad Multiply",   KeyCode.KeypadMultiply, (int)KeyCode.KeypadMultiply, "*", "Keypad Multiply",   KeyCode.KeypadMultiply, (int)KeyCode.KeypadMultiply, "*", "Keypad Multiply"},// 55
		{KeyCode.KeypadMinus, (int)KeyCode.KeypadMinus,    "-", "Keypad Minus",   KeyCode.KeypadMinus, (int)KeyCode.KeypadMinus, "-", "Keypad Minus",   KeyCode.KeypadMinus, (int)KeyCode.KeypadMinus, "-", "Keypad Minus"},// 56
		{KeyCode.KeypadPlus, (int)KeyCode.KeypadPlus,    "+", "Keypad Plus",   KeyCode.KeypadPlus, (int)KeyCode.KeypadPlus, "+", "Keypad Plus",   KeyCode.KeypadPlus, (int)KeyCode.KeypadPlus, "+", "Keypad Plus"	},// 57
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 58
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 60
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 70
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 80
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 90
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// A0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// B0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// C0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// D0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// E0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// F0
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// FD
		{KeyCode.None, 0,     "Mouse Scroll", "Mouse Scroll",   KeyCode.None, 0, "Mouse Scroll", "Mouse Scroll",   KeyCode.None, 0, "Mouse Scroll", "Mouse Scroll"	},// FE
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// FF
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 100
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 110
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 120
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		{KeyCode.None, 0,     ""    ,    ""   ,	KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 12D
		{KeyCode.LeftControl, (int)KeyCode.LeftControl,     "Ctrl",    "L Ctrl"   ,	KeyCode.LeftControl,    (int)KeyCode.LeftControl, "Ctrl", "L Ctrl",   KeyCode.LeftControl,    (int)KeyCode.LeftControl, "Ctrl", "L Ctrl"	},//12E
		{KeyCode.LeftShift, (int)KeyCode.LeftShift,     "Shift", "L Shift"   ,	KeyCode.LeftShift,    (int)KeyCode.LeftShift, "Shift", "L Shift",   KeyCode.LeftShift,    (int)KeyCode.LeftShift, "Shift", "L Shift"	},// 12F
		{KeyCode.LeftAlt, (int)KeyCode.LeftAlt,     "Opt", "L Opt/Alt"   ,	KeyCode.LeftAlt,    (int)KeyCode.LeftAlt, "Opt", "L Opt/Alt",   KeyCode.LeftAlt,    (int)KeyCode.LeftAlt, "Opt", "L Opt/Alt"	},// 130
		{KeyCode.LeftApple, (int)KeyCode.LeftApple,     "Cmd", "L Cmd/Win"   ,	KeyCode.LeftApple,    (int)KeyCode.LeftApple, "Cmd", "L Cmd/Win",   KeyCode.LeftApple,    (int)KeyCode.LeftApple, "Cmd", "L Cmd/Win"	},// 131
		{KeyCode.RightControl, (int)KeyCode.RightControl,     "Ctrl",    "R Ctrl"   ,	KeyCode.RightControl,    (int)KeyCode.RightControl, "Ctrl", "R Ctrl",   KeyCode.RightControl,    (int)KeyCode.RightControl, "Ctrl", "R Ctrl"	},// 132
		{KeyCode.RightShift, (int)KeyCode.RightShift,     "Shift", "R Shift"   ,	KeyCode.RightShift,    (int)KeyCode.RightShift, "Shift", "R Shift",   KeyCode.RightShift,    (int)KeyCode.RightShift, "Shift", "R Shift"	},// 133
		{KeyCode.RightAlt, (int)KeyCode.RightAlt,     "Opt", "R Opt/Alt"   ,	KeyCode.RightAlt,    (int)KeyCode.RightAlt, "Opt", "R Opt/Alt",   KeyCode.RightAlt,    (int)KeyCode.RightAlt, "Opt", "R Opt/Alt"	},// 134
		{KeyCode.RightApple, (int)KeyCode.RightApple,     "Cmd", "R Cmd/Win"   ,	KeyCode.RightApple,    (int)KeyCode.RightApple, "Cmd", "R Cmd/Win",   KeyCode.RightApple,    (int)KeyCode.RightApple, "Cmd", "R Cmd/Win"	},//135
		{KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 136
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 140
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},
		 {KeyCode.None, 0,     ""     ,"",   KeyCode.None,   0, "", "",   KeyCode.None,   0, "", ""	},// 14D
		 {KeyCode.None, 0,     "FN","FN",   KeyCode.None,   0, "FN", "FN",   KeyCode.None,   0, "FN", "FN"	},// 14E
	};
        
    }
}
