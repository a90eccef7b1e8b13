namespace RallaNix
{
    /// <summary>
    /// The tables of one map, one row per widget. Callers change them element by element through
    /// the returned object, so an array is never replaced once made. values rows hold 7 bytes, led
    /// rows 3, positions rows x, y, width, height in mm, and settings rows 5 bytes (shape, red,
    /// green, blue and one spare, used by Innovator's). The *_original tables are the saved state
    /// that "Revert to Saved" restores.
    /// </summary>
    public class RallaNixMapValues
    {
        public const int SETTINGS_COLUMNS = 5;

        public byte[,] values;
        public byte[,] values_original;
        public byte[,] led;
        public byte[,] led_original;
        public float[,] positions;
        public float[,] positions_original;
        public byte[,] settings;

        public RallaNixMapValues()
        {
        }

        /// <summary>
        /// The factory tables of one map of an overlay, copied, so that changes never reach the
        /// shared data instance. settings start at zero.
        /// </summary>
        public RallaNixMapValues(RallaNixMapData data, int map)
        {
            values = (byte[,])data.values[map].Clone();
            values_original = (byte[,])data.values[map].Clone();
            led = (byte[,])data.led.Clone();
            led_original = (byte[,])data.led.Clone();
            positions = (float[,])data.positions.Clone();
            positions_original = (float[,])data.positions.Clone();
            settings = new byte[values.GetLength(0), SETTINGS_COLUMNS];
        }

        public RallaNixMapValues(RallaNixMapValues other)
        {
            values = (byte[,])other.values.Clone();
            values_original = (byte[,])other.values_original.Clone();
            led = (byte[,])other.led.Clone();
            led_original = (byte[,])other.led_original.Clone();
            positions = (float[,])other.positions.Clone();
            positions_original = (float[,])other.positions_original.Clone();
            settings = (byte[,])other.settings.Clone();
        }
    }
}
