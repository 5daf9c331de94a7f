using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One dungeon floor block. _Floor true means the floor is intact and can be played; clearing it
/// breaks it until a key repair or the daily reset.
/// </summary>
[System.Serializable]
public class MyDungeonData
{
    public ObscuredBool _Floor = true;
    public ObscuredBool _EvilFloor;

    public Decryption GetDectryption()
    {
        return new Decryption
        {
            _Floor = _Floor,
            _EvilFloor = _EvilFloor
        };
    }

    public class Decryption
    {
        public bool _Floor = true;
        public bool _EvilFloor;

        public Decryption()
        {
        }

        public MyDungeonData GetEncryption()
        {
            return new MyDungeonData
            {
                _Floor = _Floor,
                _EvilFloor = _EvilFloor
            };
        }
    }
}
