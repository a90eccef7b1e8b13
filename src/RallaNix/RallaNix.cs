/*
 * Defines enums for PNG chunk tags, consumer-control keys, event and widget kinds with their
 * per-kind subtypes, keyboard modifier bits, MIDI machine-control commands and firmware update
 * states. Most of these enums take implicit values counting from 0 in declaration order, so
 * inserting or reordering a member renumbers every member after it.
 */
namespace RallaNix
{
    public enum EChunkType : uint
    {
        /// <summary>
        /// Each value is the tag's four ASCII codes with the first letter in the high byte, for
        /// example I, H, D, R = 0x49, 0x48, 0x44, 0x52, so it matches a PNG chunk type read as a
        /// big-endian 32-bit integer.
        /// </summary>
        IHDR = 0x49484452,  // "IHDR" header info
        sRGB = 0x73524742,  // "sRGB" standard color flag
        gAMA = 0x67414D41,  // "gAMA" image gamma value
        cHRM = 0x6348524D,  // "cHRM" image chromaticity value
        pHYs = 0x70485973,  // "pHYs" image DPI value
        IDAT = 0x49444154,  // "IDAT" data chunk
        IEND = 0x49454E44,  // "IEND" end of image
    };

	public enum NorsanexConsumerControl
	{
		/// <summary>
		/// Thirteen controls are numbered 0 to 12 in order, so VOLUME_UP is 12.
		/// </summary>
		CONSUMER_CTRL_BACK = 0,
		CONSUMER_CTRL_HOME,
		CONSUMER_CTRL_NEXT_APP,
		CONSUMER_CTRL_MENU,
		CONSUMER_CTRL_SEARCH,
		CONSUMER_CTRL_MEDIA_PREV,
		CONSUMER_CTRL_MEDIA_PLAY,
		CONSUMER_CTRL_MEDIA_NEXT,
		CONSUMER_CTRL_BRIGHTNESS_DOWN,
		CONSUMER_CTRL_BRIGHTNESS_UP,
		CONSUMER_CTRL_VOLUME_MUTE,
		CONSUMER_CTRL_VOLUME_DOWN,
		CONSUMER_CTRL_VOLUME_UP,
	};

    public enum NorsanexEventType
    {
        Button = 0, 
        HSlider, 
        VSlider, 
        Trackpad,
        Joystick,
        Knob,
        JogWheel,
        PressureButton,
    };

    public enum NorsanexGamepadWidgetType
    {
        WIDGET_GAMEPAD_JOYSTICK_L,
        WIDGET_GAMEPAD_JOYSTICK_R,
        WIDGET_GAMEPAD_BUTTON_SQUARE,
        WIDGET_GAMEPAD_BUTTON_CIRCLE,
    };

    public enum NorsanexKeyboardWidgetType
    {
        WIDGET_KEYBOARD_KEY_QWERTY, 
        WIDGET_KEYBOARD_KEY_BUTTON,
        WIDGET_KEYBOARD_KEY_SLIDER_VERT,
        WIDGET_KB_PRIMARY_CC_FN,
        WIDGET_CC_PRIMARY_KB_FN,
        WIDGET_CC_PRIMARY_CC_FN,
        WIDGET_KEYBOARD_KEY_SLIDER_HOR,
        WIDGET_KEYBOARD_KEY_KNOB,
        WIDGET_KEYBOARD_KEY_PRESSURE_LEVELS,
		WIDGET_KEYBOARD_KEY_KNOB_MODIFIER,
    };

    public enum NorsanexModifier
    {
        /// <summary>
        /// Each modifier is one bit, so several combine with OR into one byte, e.g. LEFT_CTRL |
        /// LEFT_SHIFT = 0x03; without a Flags attribute such a combination prints as its number.
        /// </summary>
        KEYBOARD_MODIFIER_LEFT_CTRL = 0x01,
        KEYBOARD_MODIFIER_LEFT_SHIFT = 0x02,
        KEYBOARD_MODIFIER_LEFT_ALT = 0x04,
        KEYBOARD_MODIFIER_LEFT_GUI = 0x08,
        KEYBOARD_MODIFIER_RIGHT_CTRL = 0x10,
        KEYBOARD_MODIFIER_RIGHT_SHIFT = 0x20,
        KEYBOARD_MODIFIER_RIGHT_ALT = 0x40,
        KEYBOARD_MODIFIER_RIGHT_GUI = 0x80
    };

    public enum NorsanexMPEWidgetType
    {
        WIDGET_MPE_NOTE,
        WIDGET_MPE_XYZ,
    };

    public enum NorsanexMidiMMC
    {
        /// <summary>
        /// Codes are explicit and no member has 0x0C, so casting that value gives one that
        /// Enum.IsDefined rejects.
        /// </summary>
        MIDI_MMC_STOP = 0x01, 
        MIDI_MMC_PLAY = 0x02,
        MIDI_MMC_PLAY_DEFERRED = 0x03,
        MIDI_MMC_FAST_FORWARD = 0x04,
        MIDI_MMC_REWIND = 0x05,
        MIDI_MMC_RECORD_STROBE = 0x06,
        MIDI_MMC_RECORD_EXIT = 0x07,
        MIDI_MMC_RECORD_PAUSE = 0x08,
        MIDI_MMC_PAUSE = 0x09,
        MIDI_MMC_EJECT = 0x0A,
        MIDI_MMC_CHASE = 0x0B,
        MIDI_MMC_RESET = 0x0D
    };

    public enum NorsanexMidiWidgetType
    {
        WIDGET_MIDI_TOGGLE,
        WIDGET_MIDI_MOMENTARY, 
        WIDGET_MIDI_MPC_PAD,
        WIDGET_MIDI_KNOB,
        WIDGET_MIDI_SLIDER,
        WIDGET_MIDI_MINI_PIANO,
        WIDGET_MIDI_NOTE_TOGGLE,
        WIDGET_MIDI_OCTAVE_DOWN,
        WIDGET_MIDI_OCTAVE_UP,
        WIDGET_MIDI_SCENE_DOWN,
        WIDGET_MIDI_SCENE_UP,
        WIDGET_MIDI_HARMONIZER,
        WIDGET_MIDI_PROG_DOWN,
        WIDGET_MIDI_PROG_UP,
        WIDGET_MIDI_MMC,
        WIDGET_MIDI_SUSTAIN,
        WIDGET_MIDI_SUSTAIN_TOGGLE,
        WIDGET_MIDI_VELOCITY,
        WIDGET_MIDI_PITCH_BEND,
        WIDGET_MIDI_WHITE_PIANO,
        WIDGET_MIDI_SLIDER_VERT,
    };

    public enum NorsanexSettingWidgetType
    {
        WIDGET_SETTING_THRESHOLD,
        WIDGET_SETTING_RESET,
    };

    public enum NorsanexTouchpadWidgetType
    {
        WIDGET_TOUCHPAD_BUTTON_STYLUS, 
        WIDGET_TOUCHPAD_BUTTON_PAINTBRUSH, 
        WIDGET_TOUCHPAD_BUTTON_HAND, 
        WIDGET_TOUCHPAD_STYLUS, 
        WIDGET_TOUCHPAD_PAINTBRUSH,
        WIDGET_TOUCHPAD_HAND,
        WIDGET_TOUCHPAD_PTP,
        WIDGET_TOUCHPAD_INNOVATOR,
    };

    public enum NorsanexWidgetType
    {
        /// <summary>
        /// Kinds run from 0 to 5; each subtype enum also counts from 0, so a subtype number is
        /// ambiguous unless it is paired with its kind.
        /// </summary>
        WIDGET_KEYBOARD,
        WIDGET_MIDI,
        WIDGET_GAMEPAD,
        WIDGET_MPE,
        WIDGET_TOUCHPAD,
        WIDGET_SETTING,
    };

	// Current update state
    public enum UpdateState
    {
        /// <summary>
        /// UPDATE_NONE is 0, so it is the value of a default or newly allocated UpdateState.
        /// </summary>
        UPDATE_NONE = 0,
        UPDATE_RESTART = 1,
        UPDATE_IN_PROGRESS = 2,
        UPDATE_COMPLETE = 3,
        UPDATE_FAILED = 4,
        UPDATE_VERIFY = 5,
    };
}
