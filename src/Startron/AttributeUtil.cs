/*
 * Treats a fixed-length byte array as a small set in which 0 marks an empty slot. Add fills the
 * first empty slot, Contains scans for a value, and Remove zeroes every copy of it.
 */
namespace Startron
{
    class AttributeUtil
    {
        /// <summary>
        /// Does nothing when no slot is 0. It does not check for an existing copy, so the same id
        /// can be stored twice.
        /// </summary>
        public static void Add(byte[] attributes, byte attributeId)
        {
            for (int i = 0; i < attributes.Length; i++)
            {
                if (attributes[i] == 0)
                {
                    attributes[i] = attributeId;
                    break;
                }
            }
        }

        public static bool Contains(byte[] attributes, byte attributeId)
        {
            for (int i = 0; i < attributes.Length; i++)
            {
                if (attributes[i] == attributeId)
                {
                    return true;
                }
            }

            return false;
        }

        public static void Remove(byte[] attributes, byte attributeId)
        {
            for (int i = 0; i < attributes.Length; i++)
            {
                if (attributes[i] == attributeId)
                {
                    attributes[i] = 0;
                }
            }
        }
    }
}
