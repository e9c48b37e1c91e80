namespace Startron
{
    /// <summary>
    /// Each row is a slot: column 0 holds the resource type, column 1 its count; type 0 marks a
    /// free slot.
    /// </summary>
    class InventoryUtil
    {
        public static bool Give(short[,] inventory, byte resource)
        {
            return Give(inventory, resource, 1);
        }
        /// <summary>
        /// False when nothing was added.
        /// </summary>
        public static bool Give(short[,] inventory, byte resource, short amount)
        {
            // Type 0 marks a free slot, so it cannot be given.
            if (resource == 0) return false;
            bool added = false;
            for (int i = 0; i < inventory.GetLength(0) && !added; i++)
            {
                if (inventory[i, 0] == resource)
                {
                    // Counts are capped at short.MaxValue - 1. For example, 32760 plus 10 fails
                    // the check 32760 < 32757, so the count is set to 32766.
                    if (inventory[i, 1] < (short.MaxValue - amount)) inventory[i, 1] += amount;
                    else inventory[i, 1] = short.MaxValue - 1;
                    added = true;
                }
            }
            // A new resource takes the first free slot. If all slots are taken, nothing is
            // added.
            if (!added)
            {
                bool placed = false;
                for (int i = 0; i < inventory.GetLength(0) && !placed; i++)
                {
                    if (inventory[i, 0] == 0)
                    {
                        inventory[i, 0] = resource;
                        if (inventory[i, 1] < (short.MaxValue - amount)) inventory[i, 1] += amount;
                        else inventory[i, 1] = short.MaxValue - 1;
                        placed = true;
                    }
                }
                return placed;
            }
            return true;
        }
        public static bool Contains(short[,] inventory, byte resource)
        {
            return GetAmount(inventory, resource) > 0;
        }
        public static void Take(short[,] inventory, byte resource)
        {
            Take(inventory, resource, 1);
        }
        public static void Take(short[,] inventory, byte resource, short amount)
        {
            for (int i = 0; i < inventory.GetLength(0); i++)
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
        public static int GetAmount(short[,] inventory, byte resource)
        {
            for (int i = 0; i < inventory.GetLength(0); i++)
            {
                if (inventory[i, 0] == resource) return inventory[i, 1];
            }
            return 0;
        }

        // Columns 2 and 3 count production: column 2 counts the deliveries since the last
        // AffirmRates, which copies the count into column 3, the rate a body keeps producing at
        // while the player is away.
        public static void ApplyRates(Entity entity, float years)
        {
            short[,] inventory = entity.inventory;
            for (int i = 0; i < inventory.GetLength(0); i++)
            {
                if (inventory[i, 0] > 0)
                {
                    inventory[i, 1] = (short) global::System.Math.Min(inventory[i, 1] + inventory[i, 3] * years, short.MaxValue - 1);
                }
            }
        }
        public static void AffirmRates(short[,] inventory)
        {
            for (int i = 0; i < inventory.GetLength(0); i++)
            {
                inventory[i, 3] = inventory[i, 2];
            }
        }
        public static void ResetRates(short[,] inventory)
        {
            for (int i = 0; i < inventory.GetLength(0); i++)
            {
                inventory[i, 2] = 0;
            }
        }
        public static void IncreaseRate(short[,] inventory, byte resource)
        {
            for (int i = 0; i < inventory.GetLength(0); i++)
            {
                if (inventory[i, 0] == resource && resource > 0)
                {
                    inventory[i, 2]++;
                    return;
                }
            }
        }
    }
}
