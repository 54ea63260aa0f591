public class LevelFactory
{
    /// <summary>
    /// Equals the highest level number handled below, not the count of levels: GetLevel accepts 0
    /// through 40 inclusive, which is forty-one layouts.
    /// </summary>
    public static int MaxLevels = 40;

    /// <summary>
    /// Returns the block list for one level. Each Vector4 holds x, y and z as whole-unit offsets
    /// from the first block, plus a marker in w. Any number with no matching branch, including
    /// negatives and values above MaxLevels, returns an empty list rather than throwing. Callers
    /// that place blocks must handle zero entries.
    /// </summary>
    public static System.Collections.Generic.List<UnityEngine.Vector4> GetLevel(int _levelNumber)
    {
        // A fresh list is built on every call, so a caller may modify the returned list without
        // changing later calls for the same level.
        System.Collections.Generic.List<UnityEngine.Vector4> cubeList = new System.Collections.Generic.List<UnityEngine.Vector4>();

        /*
         **************************************************
         **************************************************
         *********    THE TUTORIAL   **********************
         **************************************************
         **************************************************
        */

        if (_levelNumber == 0)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            // In every level the first entry sits at (0, 0, 0), because all the other positions
            // are measured from it. Moving this block would shift the meaning of every other
            // offset in the level.
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -2, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -3, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -3, 0));

        }

        // Every block in the tutorial levels keeps y at 0 and w at 0, so the whole shape lies in
        // one flat layer with no special blocks.
        if (_levelNumber == 1)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 1, 0));

        }

        /*
         **************************************************
         **************************************************
         *********    ALL ABOUT LANDSCAPE   ***************
         **************************************************
         **************************************************
        */


        if (_levelNumber == 2)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            // From here on y goes negative. In level 2 each block sits one unit lower than the one
            // before, from y 0 down to y -4.
            cubeList.Add(new UnityEngine.Vector4(1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(1, -2, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -3, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -4, 0, 0));



        }

        if (_levelNumber == 3)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -2, 0));



        }

        if (_levelNumber == 4)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -2, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -3, -1, 0));



        }

        if (_levelNumber == 5)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -2, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, -2, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, -1, 0));



        }

        if (_levelNumber == 6)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -2, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -3, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -4, 0, 0));



        }

        if (_levelNumber == 7)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, -1, 0, 0));



        }

        if (_levelNumber == 8)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 1, 0));



        }

        if (_levelNumber == 9)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -2, 0, 0));



        }

        if (_levelNumber == 10)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 2, 0));



        }

        /*
        **************************************************
        **************************************************
        *********    ALTERING SIZE   *********************
        **************************************************
        **************************************************
        */

        if (_levelNumber == 11)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -2, 0));
            // This is the first non-zero w value, 3, which opens the resizing stage. The next
            // block is two units away in x, which leaves a one-block gap next to it.
            cubeList.Add(new UnityEngine.Vector4(0, 0, -3, 3));
            cubeList.Add(new UnityEngine.Vector4(2, 0, -3, 0));
            cubeList.Add(new UnityEngine.Vector4(2, 0, -2, 0));



        }

        if (_levelNumber == 12)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -3, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -2, 0));



        }

        if (_levelNumber == 13)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, -2, 0));



        }

        if (_levelNumber == 14)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 1, 0));



        }

        if (_levelNumber == 15)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 2, 0));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 2, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 2, 0));



        }

        if (_levelNumber == 16)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 2, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 2, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));



        }

        if (_levelNumber == 17)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));



        }

        if (_levelNumber == 18)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 2, 0));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, 2, 3));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, 0, 0));



        }

        if (_levelNumber == 19)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(2, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -2, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, -2, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, -3, 0, 0));



        }

        if (_levelNumber == 20)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, -1, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, -1, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(-3, -2, 1, 0));



        }

        if (_levelNumber == 21)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 3));
            // Level 21 is the first to use w of 2 and w of -1. Each -1 entry (lines 346 and 347)
            // repeats the exact x, y and z of a w-2 entry (lines 344 and 345). Positions are
            // therefore not unique within a level, so anything keyed on position alone would merge
            // these pairs.
            cubeList.Add(new UnityEngine.Vector4(0, 0, 3, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 3, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 3, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 3, -1));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 3, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 5, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 6, 0));



        }

        /*
        **************************************************
        **************************************************
        *********    DOWNWARDS MOTION   ******************
        **************************************************
        **************************************************
        */

        if (_levelNumber == 22)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -2, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(1, 0, -2, 0));
            // Repeats the position of the w-2 block on line 370. The shown levels always give each
            // -1 entry a w-2 partner at the same coordinates.
            cubeList.Add(new UnityEngine.Vector4(0, 0, -2, -1));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -3, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -5, 0));



        }

        if (_levelNumber == 23)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -3, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -5, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -4, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -6, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -5, -1));
            cubeList.Add(new UnityEngine.Vector4(1, 0, -5, 0));



        }

        if (_levelNumber == 24)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            // The matching -1 entry is three lines below on line 406, not on the next line. Pairs
            // are matched by coordinates, not by list order.
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 2));
            cubeList.Add(new UnityEngine.Vector4(1, 0, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, -1));
            // Pairs with line 409 at (0, -2, -2), the lower level of this layout, with another
            // block placed between them.
            cubeList.Add(new UnityEngine.Vector4(0, -2, -2, 2));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -2, -2, -1));
            cubeList.Add(new UnityEngine.Vector4(0, -2, -3, 0));



        }

        if (_levelNumber == 25)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, -2, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, -2, 0));
        }

        if (_levelNumber == 26)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-3, -1, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(-4, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-3, -1, 0, -1));
        }

        if (_levelNumber == 27)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 2, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 1, 2));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 1, 2));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, 1, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 1, -1));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 1, -1));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 0));



        }

        if (_levelNumber == 28)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 2, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 3, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, -1));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 2, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 2, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, -1, 2, 0));



        }

        if (_levelNumber == 29)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, -2, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, -2, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(0, -2, 0, 0));



        }

        if (_levelNumber == 30)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 3));
            // Two adjacent w-2 cells are placed here. Their -1 partners are on lines 511 and 513,
            // after other blocks in between.
            cubeList.Add(new UnityEngine.Vector4(-3, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, -1, 2));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, -2, 0));
            cubeList.Add(new UnityEngine.Vector4(-4, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-4, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, 1, 3));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, -1, -1));



        }

        if (_levelNumber == 31)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(1, -1, -2, 0));
            // This is the first use of w of 1. It appears only from level 31 on, and unlike 2 it
            // never gets a -1 entry at the same position.
            cubeList.Add(new UnityEngine.Vector4(1, 0, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -2, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, -2, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -2, -1));



        }

        if (_levelNumber == 32)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            // The -1 partner for this cell is the last entry of the level, on line 550.
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 1));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, -2, 1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, -1));



        }

        if (_levelNumber == 33)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(1, 0, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, -1));



        }

        if (_levelNumber == 34)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 1));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(2, 0, 0, 1));
            cubeList.Add(new UnityEngine.Vector4(3, 0, 0, 0));



        }

        if (_levelNumber == 35)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 1, 0));



        }

        if (_levelNumber == 36)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            // This level uses w of 1 but no w of 2, so it has no -1 entries and no repeated
            // positions.
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, 1));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 3));
            cubeList.Add(new UnityEngine.Vector4(2, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 1, 3));
            cubeList.Add(new UnityEngine.Vector4(1, 0, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -1, 0));


        }

        if (_levelNumber == 37)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 0));
            // Blocks in this level span three heights, y 0, -1 and -2. The w-2 cells on lines 638
            // and 640 are paired with lines 642 and 643 at the lowest height.
            cubeList.Add(new UnityEngine.Vector4(-3, -1, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-3, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-3, -2, -2, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(-2, -2, -2, 2));
            cubeList.Add(new UnityEngine.Vector4(-1, -2, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(-3, -2, -2, -1));
            cubeList.Add(new UnityEngine.Vector4(-2, -2, -2, -1));
            cubeList.Add(new UnityEngine.Vector4(-2, -2, -3, 0));



        }

        if (_levelNumber == 38)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(-2, 0, -2, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(1, 0, -2, 3));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -2, 1));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, 0));



        }

        if (_levelNumber == 39)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, 1, 3));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -2, 1));
            cubeList.Add(new UnityEngine.Vector4(-1, -1, -3, 0));
            cubeList.Add(new UnityEngine.Vector4(0, -1, -3, 0));



        }

        if (_levelNumber == 40)
        {

            //Each cube needs an x, y, z coordinate relative to the first cube 
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, 2));
            cubeList.Add(new UnityEngine.Vector4(2, 0, 0, 1));
            cubeList.Add(new UnityEngine.Vector4(1, 0, 0, 3));
            cubeList.Add(new UnityEngine.Vector4(3, 0, 0, 0));
            cubeList.Add(new UnityEngine.Vector4(3, 0, -1, 3));
            cubeList.Add(new UnityEngine.Vector4(1, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(2, 0, 1, 1));
            cubeList.Add(new UnityEngine.Vector4(2, 0, -1, 1));
            cubeList.Add(new UnityEngine.Vector4(0, 0, -1, 0));
            cubeList.Add(new UnityEngine.Vector4(0, 0, 0, -1));
        }

        // The branches are separate ifs, not else-ifs. Each level number is distinct, so at most
        // one branch fills the list, and an unmatched number falls through to here with the list
        // still empty.
        return cubeList;
    }
}
