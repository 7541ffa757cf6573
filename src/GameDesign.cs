/*
 * Loads the game's design tables: Awake sets the static Instance and then fills seven fields, one
 * per file, each deserialized by Json.NET from the TextAsset at Data/GameDesign/<name>. Every file
 * class groups sheet fields, and every sheet holds a _propertyDetail array of rows whose public
 * fields take the JSON keys of the same name. Callers pick a row by index, so sheets read with the
 * same index, such as the character name and shard sheets, must list their rows in the same order.
 * Anything reading Instance needs this Awake to have run, and calling LoadData again replaces all
 * seven objects.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The design sheets (shop, characters, pets, worlds, challenges, weekly event, road chests), read from
/// Data/GameDesign/&lt;File&gt; in Awake. Each sheet holds its rows in _propertyDetail; totalData, where the game counts them, is the row count.
/// </summary>
public class GameDesign : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each Awake, so with more than one GameDesign the last to wake wins; it is
    /// null before any Awake.
    /// </summary>
    public static GameDesign Instance;

    /// <summary>
    /// These are public, so Unity may show them in the Inspector, but LoadData in Awake assigns
    /// every one of the seven, so values set there are replaced at load.
    /// </summary>
    public FileSkyDance_Shop _FileSkyDance_Shop;
    public FileSkyDance_Character _FileSkyDance_Character;
    public FileSkyDance_Pets _FileSkyDance_Pets;
    public FileSkyDance_World _FileSkyDance_World;
    public FileSkyDance_Challenges _FileSkyDance_Challenges;
    public FileSkyDance_WeeklyTreasureHunt _FileSkyDance_WeeklyTreasureHunt;
    public FileSkyDance_ChestInGame _FileSkyDance_ChestInGame;

    void Awake()
    {
        Instance = this;
        // Loading here, not in Start, lets other components read the tables from their own Start;
        // another object's Awake may still run before this one and find Instance null.
        LoadData();
    }

    public void LoadData()
    {
        // A file that fails to load throws out of LoadData, so the fields after it keep their
        // earlier objects or null.
        _FileSkyDance_Shop = LoadFile<FileSkyDance_Shop>("Shop");
        _FileSkyDance_Character = LoadFile<FileSkyDance_Character>("Character");
        _FileSkyDance_Pets = LoadFile<FileSkyDance_Pets>("Pets");
        _FileSkyDance_World = LoadFile<FileSkyDance_World>("World");
        _FileSkyDance_Challenges = LoadFile<FileSkyDance_Challenges>("Challenges");
        _FileSkyDance_WeeklyTreasureHunt = LoadFile<FileSkyDance_WeeklyTreasureHunt>("WeeklyTreasureHunt");
        _FileSkyDance_ChestInGame = LoadFile<FileSkyDance_ChestInGame>("ChestInGame");
    }

    /// <summary>
    /// Resources.Load gives null for a missing asset, and data.text then throws. Json.NET ignores
    /// JSON keys with no matching field and leaves fields with no key at their default, so a sheet
    /// missing from the file stays null and any later read of its rows or totalData throws.
    /// </summary>
    static T LoadFile<T>(string fileName)
    {
        TextAsset data = Resources.Load<TextAsset>("Data/GameDesign/" + fileName);
        return JsonConvert.DeserializeObject<T>(data.text);
    }

    [Serializable]
    public class FileSkyDance_Shop
    {
        public SheetIAP _SheetIAP;
        public SheetSingle_Use _SheetSingle_Use;
        public SheetCoin_Magnet _SheetCoin_Magnet;
        public SheetStar_Magnet _SheetStar_Magnet;
        public SheetTimeshift _SheetTimeshift;
        public SheetHead_Start _SheetHead_Start;

        [Serializable]
        public class SheetIAP
        {
            public PropertyDetail[] _propertyDetail;
            /// <summary>
            /// Counts the array on each read and has no setter, so the JSON never sets it; the
            /// count changes only when the array is replaced.
            /// </summary>
            public int totalData { get { return _propertyDetail.Length; } }

            [Serializable]
            public class PropertyDetail
            {
                public string Store_ID;
                public int Product_Type;
                public string Apple_ID;
                public string Google_ID;
                public string type;
                public int value;
            }
        }

        [Serializable]
        public class SheetSingle_Use
        {
            public PropertyDetail[] _propertyDetail;

            [Serializable]
            public class PropertyDetail
            {
                public string name;
                public int coin_price;
            }
        }

        /// <summary>The four power-up sheets share their columns: a level's coin price and its value.</summary>
        [Serializable]
        public class SheetPowerUp
        {
            public PropertyDetail[] _propertyDetail;
            public int totalData { get { return _propertyDetail.Length; } }

            [Serializable]
            public class PropertyDetail
            {
                public int coin_price;
                public float value;
            }
        }

        /// <summary>
        /// Empty subclasses give each of the four shop fields its own type while sharing
        /// SheetPowerUp's columns, so GetPowerUp can hand back any of them as SheetPowerUp.
        /// </summary>
        public class SheetCoin_Magnet : SheetPowerUp { }
        public class SheetStar_Magnet : SheetPowerUp { }
        public class SheetTimeshift : SheetPowerUp { }
        public class SheetHead_Start : SheetPowerUp { }

        /// <summary>
        /// Builds a new four-element array on every call and indexes it with the enum's integer
        /// value: 0 gives _SheetCoin_Magnet and 2 gives _SheetTimeshift. A value outside 0 to 3
        /// throws IndexOutOfRangeException, and a sheet missing from the file comes back null.
        /// </summary>
        public SheetPowerUp GetPowerUp(SaveGame.PowerUp.enumPowerUp type)
        {
            // In enumPowerUp order.
            return new SheetPowerUp[] { _SheetCoin_Magnet, _SheetStar_Magnet, _SheetTimeshift, _SheetHead_Start }[(int)type];
        }
    }

    [Serializable]
    public class FileSkyDance_Character
    {
        /// <summary>
        /// HudDancer reads _SheetCharacter and _SheetCharacter_shard at the same character index,
        /// the name from one and the shard target from the other, so these sheets' rows line up by
        /// character.
        /// </summary>
        public SheetCharacter _SheetCharacter;
        public SheetCharacter_shard _SheetCharacter_shard;
        public SheetCharacter_Des _SheetCharacter_Des;

        [Serializable]
        public class SheetCharacter
        {
            public PropertyDetail[] _propertyDetail;
            /// <summary>
            /// HudDancer.OnSwipe wraps the shown index with this count: with 5 rows, index 4 and
            /// direction 1 give (4 + 1 + 5) % 5 = 0, and index 0 with direction -1 gives 4.
            /// </summary>
            public int totalData { get { return _propertyDetail.Length; } }

            [Serializable]
            public class PropertyDetail
            {
                public string name;
            }
        }

        [Serializable]
        public class SheetCharacter_shard
        {
            public PropertyDetail[] _propertyDetail;

            [Serializable]
            public class PropertyDetail
            {
                /// <summary>
                /// Until skin 0 is owned, HudDancer shows the character's current shards against
                /// this value: 3 of 10 shows as 3/10.
                /// </summary>
                public int shard;
                public int coin_per_shard;
                public int star_per_shard;
            }
        }

        [Serializable]
        public class SheetCharacter_Des
        {
            public PropertyDetail[] _propertyDetail;

            [Serializable]
            public class PropertyDetail
            {
                public string name;
                public string description;
            }
        }
    }

    [Serializable]
    public class FileSkyDance_Pets
    {
        public SheetPets _SheetPets;
        public SheetStar_Booster _SheetStar_Booster;
        public SheetPets_des _SheetPets_des;

        [Serializable]
        public class SheetPets
        {
            public PropertyDetail[] _propertyDetail;

            [Serializable]
            public class PropertyDetail
            {
                public int star;
                public int skill_1;
                public int skill_1_lvl;
                public int skill_2;
                public int skill_2_lvl;
                public int skill_3;
                public int skill_3_lvl;
            }
        }

        [Serializable]
        public class SheetStar_Booster
        {
            public PropertyDetail[] _propertyDetail;

            [Serializable]
            public class PropertyDetail
            {
                public int value;
            }
        }

        [Serializable]
        public class SheetPets_des
        {
            public PropertyDetail[] _propertyDetail;

            [Serializable]
            public class PropertyDetail
            {
                public string name;
                public string desc;
            }
        }
    }

    [Serializable]
    public class FileSkyDance_World
    {
        public SheetWorld _SheetWorld;

        [Serializable]
        public class SheetWorld
        {
            public PropertyDetail[] _propertyDetail;
            public int totalData { get { return _propertyDetail.Length; } }

            [Serializable]
            public class PropertyDetail
            {
                public string name;
                public int star;
            }
        }
    }

    [Serializable]
    public class FileSkyDance_Challenges
    {
        public Sheetquest_design _Sheetquest_design;

        [Serializable]
        public class Sheetquest_design
        {
            public PropertyDetail[] _propertyDetail;
            public int totalData { get { return _propertyDetail.Length; } }

            [Serializable]
            public class PropertyDetail
            {
                // What the quest counts: "distance" or "score" (best in one run), "play" (runs).
                public string type;
                public string description;
                public int target;
                public int reward_coin;
            }
        }
    }

    [Serializable]
    public class FileSkyDance_WeeklyTreasureHunt
    {
        public SheetParameter _SheetParameter;
        public SheetEvent_Line _SheetEvent_Line;

        [Serializable]
        public class SheetParameter
        {
            public PropertyDetail[] _propertyDetail;

            [Serializable]
            public class PropertyDetail
            {
                public int star_price;
            }
        }

        [Serializable]
        public class SheetEvent_Line
        {
            public PropertyDetail[] _propertyDetail;
            public int totalData { get { return _propertyDetail.Length; } }

            [Serializable]
            public class PropertyDetail
            {
                public int character_id;
                public int pet_id;
            }
        }
    }

    [Serializable]
    public class FileSkyDance_ChestInGame
    {
        /// <summary>
        /// Two sheets: the spawn list of rewards, counted by totalData, and the parameter rows
        /// holding play_time_to_spawn_chest.
        /// </summary>
        public Sheetspawn_list _Sheetspawn_list;
        public Sheetparam _Sheetparam;

        [Serializable]
        public class Sheetspawn_list
        {
            public PropertyDetail[] _propertyDetail;
            public int totalData { get { return _propertyDetail.Length; } }

            [Serializable]
            public class PropertyDetail
            {
                public string reward;
                public int value;
            }
        }

        [Serializable]
        public class Sheetparam
        {
            public PropertyDetail[] _propertyDetail;

            [Serializable]
            public class PropertyDetail
            {
                public int play_time_to_spawn_chest;
            }
        }
    }
}
