/*
 * Pads or cuts an object's ToString text to an exact length, numbers on the left with zeros and
 * strings on the right with spaces.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public static class ObjectExtensions
    {
        public static string ToFixedLengthNumber(this object obj, int length, char paddingChar = '0')
        {
            string value = obj.ToString();
            if (string.IsNullOrEmpty(value))
            {
                value = string.Empty;
            }
            // Longer text keeps its leftmost characters: 1234567 with length 5 gives "12345",
            // while 42 gives "00042". A null obj throws NullReferenceException at ToString.
            if (value.Length > length)
            {
                value = value.Substring(0, length);
            }
            else if (value.Length < length)
            {
                value = value.PadLeft(length, paddingChar);
            }
            return value;
        }
        public static string ToFixedLengthString(this object obj, int length, char paddingChar = ' ')
        {
            string value = obj.ToString();
            if (string.IsNullOrEmpty(value))
            {
                value = string.Empty;
            }
            if (value.Length > length)
            {
                value = value.Substring(0, length);
            }
            else if (value.Length < length)
            {
                value = value.PadRight(length, paddingChar);
            }
            return value;
        }
    }
}
