namespace Startron
{
    /// <summary>
    /// Each row is a slot: column 0 holds the resource type, column 1 its count; type 0 marks a
    /// free slot.
    /// </summary>
    class Inventory
    {
        public static void Give(byte[,] inventory, byte resource)
        {
            Give(inventory, resource, 1);
        }
        public static void Give(byte[,] inventory, byte resource, byte amount)
        {
            bool added = false;
            for (int i = 0; i < 32 && !added; i++)
            {
                if (inventory[i, 0] == resource)
                {
                    // Counts are capped at 254. For example, 250 plus 10 fails the check 250 <
                    // 245, so the count is set to 254.
                    if (inventory[i, 1] < (255 - amount)) inventory[i, 1] += amount;
                    else inventory[i, 1] = 254;
                    added = true;
                }
            }
            // A new resource takes the first free slot. If all 32 slots are taken, nothing is
            // added.
            if (!added)
            {
                bool added2 = false;
                for (int i = 0; i < 32 && !added2; i++)
                {
                    if (inventory[i, 0] == 0)
                    {
                        inventory[i, 0] = resource;
                        if (inventory[i, 1] < (255 - amount)) inventory[i, 1] += amount;
                        else inventory[i, 1] = 254;
                        added2 = true;
                    }
                }
            }
        }
        public static bool Contains(byte[,] inventory, byte resource)
        {
            return GetAmount(inventory, resource) > 0;
        }
        public static void Take(byte[,] inventory, byte resource)
        {
            Take(inventory, resource, 1);
        }
        public static void Take(byte[,] inventory, byte resource, byte amount)
        {
            for (int i = 0; i < 32; i++)
            {
                // If the stock is smaller than the amount, nothing is removed.
                if (inventory[i, 0] == resource && inventory[i, 1] >= amount)
                {
                    inventory[i, 1] -= amount;
                    // An emptied slot is freed so another resource can use it.
                    if (inventory[i, 1] == 0) inventory[i, 0] = 0;
                    return;
                }
            }
        }
        public static int GetAmount(byte[,] inventory, byte resource)
        {
            for (int i = 0; i < 32; i++)
            {
                if (inventory[i, 0] == resource) return inventory[i, 1];
            }
            return 0;
        }
    }
}
