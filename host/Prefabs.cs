using UnityEngine;

/// <summary>
/// The game's prefabs, made once under an inactive root that outlives scene loads, as assets do, so
/// only their copies run. Art is left out: each is a blank placeholder named after what it stands for.
/// </summary>
public static class Prefabs
{
    static Transform _root;
    static GameObject[] _bricks, _effects, _characters, _lockedCharacters;
    static GameObject _oneShot, _multiPlayerBunny;

    public static readonly string[] CharacterNames = { "Bunny", "Fox", "Panda", "Penguin", "Robot" };

    static Transform Root
    {
        get
        {
            if (_root == null)
            {
                GameObject root = new GameObject("Prefabs");
                root.SetActive(false);
                Object.DontDestroyOnLoad(root);
                _root = root.transform;
            }
            return _root;
        }
    }

    /// <summary>
    /// PoolManager.BrickPrefabs 0..6: Land, Fire, Rock, Spring, Mud, Speed, Coin.
    /// </summary>
    public static GameObject[] Bricks
    {
        get
        {
            if (_bricks != null) return _bricks;
            string[] tags = { "Land", "Fire", "Rock", "Spring", "Mud", "Speed", "Coin" };
            _bricks = new GameObject[tags.Length];
            for (int i = 0; i < tags.Length; i++)
            {
                GameObject brick = Build.Block(tags[i], Root, Vector3.zero, tags[i], tags[i] == "Mud" || tags[i] == "Coin");
                if (i <= 3) Build.Object("Top", brick.transform, new Vector3(0f, 0.4f, 0f)).AddComponent<MeshRenderer>().sharedMaterial = new Material();
                if (i <= 2) Build.Object("Bottom", brick.transform, new Vector3(0f, -0.1f, 0f)).AddComponent<MeshRenderer>().sharedMaterial = new Material();
                _bricks[i] = brick;
            }
            GameObject splash = Build.Object("Splash", _bricks[4].transform, Vector3.zero);
            Splash mud = _bricks[4].AddComponent<Splash>();
            mud.bits = new Rigidbody[4];
            for (int i = 0; i < mud.bits.Length; i++)
                mud.bits[i] = Build.Object("Bit", splash.transform, new Vector3(i % 2 - 0.5f, 0.5f, i / 2 - 0.5f) * 0.5f, false).AddComponent<Rigidbody>();
            return _bricks;
        }
    }

    /// <summary>
    /// PoolManager.DestroyEffectPrefabs 0..6, one per brick type.
    /// </summary>
    public static GameObject[] Effects
    {
        get
        {
            if (_effects != null) return _effects;
            _effects = new GameObject[7];
            for (int i = 0; i < _effects.Length; i++) _effects[i] = Build.Object("DestroyEffect" + i, Root, Vector3.zero);
            return _effects;
        }
    }

    public static GameObject[] Characters
    {
        get
        {
            if (_characters == null) _characters = Placeholders("");
            return _characters;
        }
    }

    public static GameObject[] LockedCharacters
    {
        get
        {
            if (_lockedCharacters == null) _lockedCharacters = Placeholders("Locked ");
            return _lockedCharacters;
        }
    }

    static GameObject[] Placeholders(string prefix)
    {
        GameObject[] characters = new GameObject[CharacterNames.Length];
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i] = Build.Object(CharacterNames[i], Root, Vector3.zero);
            // Posed as the game's models are, lying back on x.
            characters[i].transform.rotation = Quaternion.Euler(-90f, 90f, 0f);
            Build.Object(prefix + "Model", characters[i].transform, Vector3.zero);
        }
        return characters;
    }

    /// <summary>
    /// A one-shot effect (fireworks, confetti, a pop) that removes itself.
    /// </summary>
    public static GameObject OneShot
    {
        get
        {
            if (_oneShot == null)
            {
                _oneShot = Build.Object("Effect", Root, Vector3.zero);
                _oneShot.AddComponent<AutoDestroy>().Delay = 2f;
            }
            return _oneShot;
        }
    }

    /// <summary>
    /// Multiplayer.PlayerPrefab: a bunny with its own-player marker and parachute, off until placed.
    /// </summary>
    public static GameObject MultiPlayerBunny
    {
        get
        {
            if (_multiPlayerBunny != null) return _multiPlayerBunny;
            _multiPlayerBunny = Build.Object("MultiPlayerBunny", Root, Vector3.zero);
            _multiPlayerBunny.AddComponent<Rigidbody>();
            _multiPlayerBunny.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
            MultiPlayerBunny bunny = _multiPlayerBunny.AddComponent<MultiPlayerBunny>();
            bunny.SelfIndicator = Build.Object("SelfIndicator", _multiPlayerBunny.transform, new Vector3(0f, 1f, 0f), false);
            bunny._parachuete = Build.Object("Parachute", _multiPlayerBunny.transform, new Vector3(0f, 1f, 0f), false).transform;
            return _multiPlayerBunny;
        }
    }
}
