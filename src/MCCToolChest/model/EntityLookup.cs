/*
 * Builds two name indexes over one fixed table of entities that a conversion carries over: one
 * keyed by PC names and one by console names. Each table row is made by a helper that also uses
 * the console name as the older PC name. The helper puts the "minecraft:" namespace in front of
 * the current PC name. The constructor fills both dictionaries from the shared static table, so
 * each instance holds its own dictionaries whose values are the same EntityItem objects.
 */
using System.Collections.Generic;

namespace MCCToolChest.model
{
    /// <summary>
    /// Entities that a conversion carries over, indexed by their PC names (older and current) and
    /// by their console names. The console keeps the older PC names.
    /// </summary>
    public class EntityLookup
    {
        /// <summary>
        /// Each row gives the numeric entity id, the console name (which is also the older PC name)
        /// and the current PC name without its namespace. Every console name appears once, so no
        /// row overwrites another.
        /// </summary>
        private static readonly List<EntityItem> ENTITY_DATA = new List<EntityItem>
        {
            Entity(2, "XPOrb", "xp_orb"),
            Entity(8, "LeashKnot", "leash_knot"),
            Entity(9, "Painting", "painting"),
            Entity(10, "Arrow", "arrow"),
            Entity(11, "Snowball", "snowball"),
            Entity(12, "Fireball", "fireball"),
            Entity(13, "SmallFireball", "small_fireball"),
            Entity(14, "ThrownEnderpearl", "ender_pearl"),
            Entity(15, "EyeOfEnderSignal", "eye_of_ender_signal"),
            Entity(16, "ThrownPotion", "potion"),
            Entity(17, "ThrownExpBottle", "xp_bottle"),
            Entity(18, "ItemFrame", "item_frame"),
            Entity(19, "WitherSkull", "wither_skull"),
            Entity(20, "PrimedTnt", "tnt"),
            Entity(21, "FallingSand", "falling_block"),
            Entity(22, "FireworksRocketEntity", "fireworks_rocket"),
            Entity(30, "ArmorStand", "armor_stand"),
            Entity(40, "MinecartCommandBlock", "commandblock_minecart"),
            Entity(41, "Boat", "boat"),
            Entity(42, "MinecartRideable", "minecart"),
            Entity(43, "MinecartChest", "chest_minecart"),
            Entity(44, "MinecartFurnace", "furnace_minecart"),
            Entity(45, "MinecartTNT", "tnt_minecart"),
            Entity(46, "MinecartHopper", "hopper_minecart"),
            Entity(47, "MinecartSpawner", "spawner_minecart"),
            Entity(50, "Creeper", "creeper"),
            Entity(51, "Skeleton", "skeleton"),
            Entity(52, "Spider", "spider"),
            Entity(53, "Giant", "giant"),
            Entity(54, "Zombie", "zombie"),
            Entity(55, "Slime", "slime"),
            Entity(56, "Ghast", "ghast"),
            Entity(57, "PigZombie", "zombie_pigman"),
            Entity(58, "Enderman", "enderman"),
            Entity(59, "CaveSpider", "cave_spider"),
            Entity(60, "Silverfish", "silverfish"),
            Entity(61, "Blaze", "blaze"),
            Entity(62, "LavaSlime", "magma_cube"),
            Entity(63, "EnderDragon", "ender_dragon"),
            Entity(64, "WitherBoss", "wither"),
            Entity(65, "Bat", "bat"),
            Entity(66, "Witch", "witch"),
            Entity(67, "Endermite", "endermite"),
            Entity(68, "Guardian", "guardian"),
            Entity(90, "Pig", "pig"),
            Entity(91, "Sheep", "sheep"),
            Entity(92, "Cow", "cow"),
            Entity(93, "Chicken", "chicken"),
            Entity(94, "Squid", "squid"),
            Entity(95, "Wolf", "wolf"),
            Entity(96, "MushroomCow", "mooshroom"),
            Entity(97, "SnowMan", "snowman"),
            Entity(98, "Ozelot", "ocelot"),
            Entity(99, "VillagerGolem", "villager_golem"),
            Entity(100, "EntityHorse", "horse"),
            Entity(101, "Rabbit", "rabbit"),
            Entity(120, "Villager", "villager"),
            Entity(200, "EnderCrystal", "ender_crystal"),
        };

        public EntityLookup()
        {
            PCEntities = new Dictionary<string, EntityItem>();
            ConsoleEntities = new Dictionary<string, EntityItem>();
            foreach (EntityItem entity in ENTITY_DATA)
            {
                // Both PC names lead to the same item: Entity(54, "Zombie", "zombie") gives the
                // keys "Zombie" and "minecraft:zombie". The indexer is used, so a repeated key
                // replaces the earlier entry instead of throwing.
                PCEntities[entity.PCOldName] = entity;
                PCEntities[entity.PCName] = entity;
                // ConsoleName equals PCOldName, so this key is also one of the PC keys of the same
                // item.
                ConsoleEntities[entity.ConsoleName] = entity;
            }
        }

        public Dictionary<string, EntityItem> PCEntities { get; private set; }

        public Dictionary<string, EntityItem> ConsoleEntities { get; private set; }

        /// <summary>
        /// Passes oldName twice, as the console name and the older PC name: ("XPOrb", "xp_orb")
        /// gives an item holding XPOrb, XPOrb and minecraft:xp_orb.
        /// </summary>
        private static EntityItem Entity(int entityType, string oldName, string name)
        {
            return new EntityItem(entityType, oldName, oldName, "minecraft:" + name);
        }
    }
}
