using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The Menu scene plus the three keyboard hoppers, each over its own row of blocks running
    /// toward -z (the way they start), above a solid floor tagged Death.
    /// </summary>
    public static void Keyboard()
    {
        Menu();
        Build.Block("Floor", null, new Vector3(20f, -6f, -6f), "Death").transform.localScale = new Vector3(40f, 1f, 40f);
        Hopper<Player>("Player", 10f);
        Hopper<Bot>("Bot", 14f);
        Hopper<OtherPlayer>("OtherPlayer", 18f);
    }

    static void Hopper<T>(string name, float x) where T : Component
    {
        // Land, land, a spring that throws over the gap, rock, mud, speed, land, fire.
        string[] row = { "Land", "Land", "Spring", null, "Rock", "Mud", "Speed", "Land", "Fire" };
        for (int z = 0; z < row.Length; z++)
        {
            if (row[z] == null) continue;
            // A spring sits under a holder of its own, which OtherPlayer removes with it.
            Transform holder = row[z] == "Spring" ? Build.Object("SpringHolder", null, new Vector3(x, 0f, -z)).transform : null;
            GameObject block = Build.Block(row[z], holder, new Vector3(x, 0f, -z), row[z], row[z] == "Mud");
            if (holder != null) block.transform.localPosition = Vector3.zero;
            if (row[z] == "Spring") Build.Object("Top", block.transform, new Vector3(0f, 0.4f, 0f));
            if (row[z] == "Mud")
            {
                Splash splash = block.AddComponent<Splash>();
                splash.bits = new[] { Build.Object("Bit", block.transform, new Vector3(0f, 0.5f, 0f), false).AddComponent<Rigidbody>() };
            }
        }
        GameObject hopper = Build.Object(name, null, new Vector3(x, 2f, 0f));
        hopper.AddComponent<Rigidbody>();
        hopper.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1.2f, 0.6f);
        hopper.AddComponent<T>();
    }
}
