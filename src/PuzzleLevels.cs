/*
 * Supplies hard-coded puzzle layouts. GetLevel takes a level number and returns a new list of
 * Vector4 entries. In each entry, x, y and z are whole-number positions, and w is a small code
 * from 0 to 3 that is stored here but never read. The class keeps no state besides the level count
 * in MaxLevels, and GetLevel neither reads nor changes it, so calls can come in any order and each
 * returns its own list. Every level lists the position (0,0,0) first. A number with no branch,
 * such as 0 or 27, yields an empty list rather than an error.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour, but every member is static, so callers reach GetLevel through the
/// class name and need no instance in a scene.
/// </summary>
public class PuzzleLevels : MonoBehaviour
{
	/// <summary>
	/// Equals the highest level number that has a branch in GetLevel, yet GetLevel never consults
	/// it. Adding level 27 therefore means writing a new branch and raising this value by hand to
	/// keep the two in step. It is a mutable static field, not a const, so any code can overwrite
	/// it at run time.
	/// </summary>
	public static int MaxLevels = 26;

	/// <summary>
	/// Picks the layout by exact integer equality on _levelNumber, with no range check or clamping;
	/// negative, zero and out-of-range numbers simply match nothing. The Vector4 constructor takes
	/// floats, so integer literals and literals with an f suffix such as 3f give the same stored
	/// value. Entries come back in the order they are added, and the first one is always at
	/// (0,0,0).
	/// </summary>
	public static List<Vector4> GetLevel (int _levelNumber)
	{
		// A fresh list is built on every call, so a caller may add, remove or reorder entries
		// without affecting later calls for the same level.
		List<Vector4> levelMap = new List<Vector4> ();



		// The branches are separate if statements rather than else-if, so every comparison runs on
		// each call. Because the numbers differ, at most one branch adds entries. Giving two
		// branches the same number would append both sets to one list. Level 1 has 10 entries, all
		// at y = 0.
		if (_levelNumber == 1) {
						levelMap.Add (new Vector4 (0, 0, 0, 0));
						levelMap.Add (new Vector4 (0, 0, -1f, 0));
						levelMap.Add (new Vector4 (0, 0, -2f, 0));
						levelMap.Add (new Vector4 (0, 0, -3f, 0));
						// The only entry in level 1 with w = 3; all others use 0.
						levelMap.Add (new Vector4 (0, 0, -4f, 3));
						// No entry sits at (0,0,-5), so the x = 0 column runs from z = 0 to -4 and
						// resumes at -6.
						levelMap.Add (new Vector4 (0, 0, -6f, 0));
						levelMap.Add (new Vector4 (0, 0, -7f, 0));

						levelMap.Add (new Vector4 (-1f, 0, -6f, 0));
						levelMap.Add (new Vector4 (-1f, 0, -7f, 0));

						levelMap.Add (new Vector4 (-2f, 0, -6f, 0));
				}

		// Level 2 has 9 entries, all at y = 0, spanning x from -2 to 1 and z from 0 to -2; only
		// (-1,0,-1) carries w = 3.
		if (_levelNumber == 2) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));

			levelMap.Add (new Vector4 (-1, 0, 0, 0));

			levelMap.Add (new Vector4 (-2, 0, 0, 0));

			levelMap.Add (new Vector4 (-1, 0, -1, 3));

			levelMap.Add (new Vector4 (-2, 0, -1, 0));

			levelMap.Add (new Vector4 (-1, 0, -2, 0));

			levelMap.Add (new Vector4 (-2, 0, -2, 0));

			levelMap.Add (new Vector4 (1, 0, 0, 0));
			levelMap.Add (new Vector4 (1, 0, -1, 0));
				}

		// Level 3 has 9 entries at y = 0, spanning x from 0 to 5. Two entries, (3,0,0) and
		// (4,0,-1), carry w = 3.
		if (_levelNumber == 3) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (2, 0, 0, 0));

			
			
			levelMap.Add (new Vector4 (2, 0, -1, 0));
			
			levelMap.Add (new Vector4 (2, 0, -2, 0));
			
			levelMap.Add (new Vector4 (3, 0, 0, 3));

			
			levelMap.Add (new Vector4 (4, 0, -1, 3));
			levelMap.Add (new Vector4 (5, 0, -1, 0));
			levelMap.Add (new Vector4 (5, 0, 0, 0));
				}

		// Level 4 has 11 entries at y = 0. No entry has z = -3, so the z = -4 and -5 rows are not
		// adjacent to the rows above them.
		if (_levelNumber == 4) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, -1, 0));
			
			// Written as 3f, this stores the same float as the plain 3 used in other levels.
			levelMap.Add (new Vector4 (-1, 0, -1, 3f));
			
			levelMap.Add (new Vector4 (1, 0, -1, 0));
			
			levelMap.Add (new Vector4 (-1, 0, -2, 0));
			
			levelMap.Add (new Vector4 (0, 0, -2, 3f));

			levelMap.Add (new Vector4 (1, 0, -2, 0));
			
			levelMap.Add (new Vector4 (0, 0, -4, 0));
			levelMap.Add (new Vector4 (0, 0, -5, 0));

			levelMap.Add (new Vector4 (-1, 0, -4, 3f));
			
			levelMap.Add (new Vector4 (-1, 0, -5, 0));

		}

		// Level 5 has 9 entries at y = 0. No entry has x = -2, which leaves a gap between the x =
		// -1 and x = -3 entries; four entries carry w = 3.
		if (_levelNumber == 5) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-1, 0, 0, 3f));
			
			levelMap.Add (new Vector4 (-1, 0, -1, 3));
			
			levelMap.Add (new Vector4 (-3, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -1, 3));
			
			levelMap.Add (new Vector4 (1, 0, 0, 3));
			
			levelMap.Add (new Vector4 (1, 0, -1, 0));
			
			levelMap.Add (new Vector4 (2, 0, 0, 0));
			levelMap.Add (new Vector4 (3, 0, 0, 0));

				}

		// Level 6 has 15 entries and is the first level whose y values leave 0, using layers 0, 1
		// and 2. It is also the first to use w = 2.
		if (_levelNumber == 6) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));

			// One step up in y and one step back in z from the origin row, between the y = 0 and y
			// = 2 entries.
			levelMap.Add (new Vector4 (1, 1f, -1f, 2));

			levelMap.Add (new Vector4 (1, 2, 0f, 3));

			
			
			levelMap.Add (new Vector4 (0, 0, -1, 0));
			
			levelMap.Add (new Vector4 (1, 0, -2, 0));

			levelMap.Add (new Vector4 (-1, 2, 0, 0));
			
			levelMap.Add (new Vector4 (0, 2, 1, 0));
			
			levelMap.Add (new Vector4 (-1, 2, 1, 2));
			
			levelMap.Add (new Vector4 (-2, 2, 1, 3));
			
			levelMap.Add (new Vector4 (1, 2, 1, 0));
			
			levelMap.Add (new Vector4 (1, 2, 2, 0));
			
			levelMap.Add (new Vector4 (-2, 2, 3, 2));
			
			levelMap.Add (new Vector4 (-1, 2, 3, 0));
			
			levelMap.Add (new Vector4 (0, 2, 3, 3));
			
			levelMap.Add (new Vector4 (-2, 2, 4, 0));
		}

		// Level 7 has 15 entries across y layers 0 to -3. It is the first level whose origin entry
		// carries a nonzero w, here 2.
		if (_levelNumber == 7) {
			levelMap.Add (new Vector4 (0, 0, 0, 2));

			levelMap.Add (new Vector4 (-1, 0, 0, 3));

			levelMap.Add (new Vector4 (-1, 0, -2, 0));

			levelMap.Add (new Vector4 (1, 0, 0, 3));
			
			
			
			levelMap.Add (new Vector4 (0, 0, -2, 3));
			
			// The next three entries keep x = -1 and step y down by one each: y = -1, -2, -3.
			levelMap.Add (new Vector4 (-1, -1, 0, 0));
			
			levelMap.Add (new Vector4 (-1, -2, 0, 3));
			
			levelMap.Add (new Vector4 (-1, -3, -1, 2));
			
			levelMap.Add (new Vector4 (-1, -3, -2, 2));
			
			levelMap.Add (new Vector4 (-1, -3, -3, 0));
			
			levelMap.Add (new Vector4 (-3, -1, 0, 0));
			
			levelMap.Add (new Vector4 (-3, 0, 1, 0));
			
			levelMap.Add (new Vector4 (-3, 0, 2, 0));
			
			levelMap.Add (new Vector4 (-2, 0, 2, 0));
			
			levelMap.Add (new Vector4 (-1, 0, 2, 3));
		}

		// Level 8 has 15 entries on y layers 0 and -1, with its origin at w = 2.
		if (_levelNumber == 8) {
			levelMap.Add (new Vector4 (0, 0, 0, 2));

			levelMap.Add (new Vector4 (1, 0, 3, 3));

			levelMap.Add (new Vector4 (0, -1, 0, 0));

			levelMap.Add (new Vector4 (0, 0, 1, 2));
			
			
			
			levelMap.Add (new Vector4 (1, 0, 0, 2));
			
			levelMap.Add (new Vector4 (2, 0, 0, 2));
			
			levelMap.Add (new Vector4 (0, 0, 2, 2));
			
			levelMap.Add (new Vector4 (0, 0, 3, 2));
			
			levelMap.Add (new Vector4 (3, 0, 3, 3));
			
			levelMap.Add (new Vector4 (3, 0, 0, 2));
			
			levelMap.Add (new Vector4 (3, 0, 1, 0));
			
			levelMap.Add (new Vector4 (4, 0, 0, 0));
			
			levelMap.Add (new Vector4 (5, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, -1, 1, 0));
			
			levelMap.Add (new Vector4 (0, -1, 2, 0));
		}
		// Level 9 has 15 entries, and its origin carries w = 3. The nine points with x and z each
		// in {-2, 0, 2} at y = 0 all appear with w = 3, forming a 3 by 3 grid spaced two apart;
		// the remaining six entries fill in between.
		if (_levelNumber == 9) {
			levelMap.Add (new Vector4 (0, 0, 0, 3f));
			
			levelMap.Add (new Vector4 (0, 0, 1, 2));
			
			levelMap.Add (new Vector4 (-2, -1, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, -2, 3));
			
			levelMap.Add (new Vector4 (-2, 0, -2, 3));
			
			levelMap.Add (new Vector4 (-2, 0, 0, 3));
			
			levelMap.Add (new Vector4 (-1, 0, 1, 3));
			
			levelMap.Add (new Vector4 (2, 0, -2, 3));
			
			levelMap.Add (new Vector4 (2, 0, 0, 3));
			
			levelMap.Add (new Vector4 (2, 0, 2, 3));
			
			levelMap.Add (new Vector4 (0, 0, 2, 3));
			
			levelMap.Add (new Vector4 (-2, 0, 2, 3));
			
			levelMap.Add (new Vector4 (-2, 0, 1, 2));
			
			levelMap.Add (new Vector4 (-1, -1, 1, 2));

			levelMap.Add (new Vector4 (-3, 0, 1, 0));
		}

		// Level 10 has 15 entries with y from -1 up to 5, the widest vertical spread so far.
		if (_levelNumber == 10) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));

			levelMap.Add (new Vector4 (0, -1, 0, 0));

			levelMap.Add (new Vector4 (0, 3, 0, 3));

			levelMap.Add (new Vector4 (-1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, -1, 2));
			
			// From (1,1,-1) through (2,5,2), each listed entry climbs one step in y, so the chain
			// rises as it moves.
			levelMap.Add (new Vector4 (1, 1, -1, 0));
			
			levelMap.Add (new Vector4 (2, 2, -1, 0));
			
			levelMap.Add (new Vector4 (2, 3, 0, 2));
			
			levelMap.Add (new Vector4 (2, 4, 1, 0));
			
			levelMap.Add (new Vector4 (2, 5, 2, 0));
			
			levelMap.Add (new Vector4 (-1, 1, 1, 0));
			
			levelMap.Add (new Vector4 (-1, 2, 2, 0));
			
			levelMap.Add (new Vector4 (0, 3, 2, 0));
			
			levelMap.Add (new Vector4 (1, 3, 0, 0));
			
			levelMap.Add (new Vector4 (1, 4, 2, 3));
		}
		// Level 11 has 20 entries, all at y = 0, and is the first level to use w = 1.
		if (_levelNumber == 11) {
			levelMap.Add (new Vector4 (0, 0, 0, 3));
			
			// The first w = 1 entry in any level.
			levelMap.Add (new Vector4 (-3, 0, -2, 1));
			
			levelMap.Add (new Vector4 (-4, 0, 0, 2));
			
			levelMap.Add (new Vector4 (-5, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-2, 0, 0, 3));
			
			levelMap.Add (new Vector4 (-5, 0, -1, 3));
			
			levelMap.Add (new Vector4 (-4, 0, -1, 2));
			
			levelMap.Add (new Vector4 (-3, 0, -1, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -3, 0));
			
			levelMap.Add (new Vector4 (-5, 0, -3, 3));
			
			levelMap.Add (new Vector4 (-2, 0, -3, 3));
			
			levelMap.Add (new Vector4 (-1, 0, -4, 0));
			
			levelMap.Add (new Vector4 (0, 0, -4, 0));
			levelMap.Add (new Vector4 (0, 0, -3, 0));

			levelMap.Add (new Vector4 (-2, 0, -5, 2));
			levelMap.Add (new Vector4 (-1, 0, -5, 2));

			levelMap.Add (new Vector4 (-2, 0, -6, 0));
			levelMap.Add (new Vector4 (0, 0, -5, 3));
			levelMap.Add (new Vector4 (2, 0, -5, 0));
			levelMap.Add (new Vector4 (2, 0, -6, 0));
			
		}
		// Level 12 has 21 entries with y from 0 down to -5. In all but the last three entries, z
		// equals y minus x. For example, (-2,-3,-1) gives -3 - (-2) = -1. The last three, such as
		// (-3,-5,-3), share z = -3 instead.
		if (_levelNumber == 12) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-1, -1, 0, 1));
			
			levelMap.Add (new Vector4 (-1, -2, -1, 2));
			
			levelMap.Add (new Vector4 (-1, -3, -2, 3));
			
			levelMap.Add (new Vector4 (0, -1, -1, 0));
			
			levelMap.Add (new Vector4 (0, -3, -3, 2));
			
			levelMap.Add (new Vector4 (0, -2, -2, 1));
			
			levelMap.Add (new Vector4 (-2, -3, -1, 2));
			
			levelMap.Add (new Vector4 (-2, -2, 0, 0));
			
			levelMap.Add (new Vector4 (-3, -3, 0, 0));
			
			levelMap.Add (new Vector4 (0, -4, -4, 0));
			
			levelMap.Add (new Vector4 (0, -5, -5, 1));
			
			levelMap.Add (new Vector4 (-1, -4, -3, 2));
			
			levelMap.Add (new Vector4 (-1, -5, -4, 0));
			
			levelMap.Add (new Vector4 (-2, -4, -2, 1));
			
			levelMap.Add (new Vector4 (-3, -4, -1, 0));
			
			levelMap.Add (new Vector4 (-4, -4, 0, 1));
			
			levelMap.Add (new Vector4 (-2, -5, -3, 0));
			
			levelMap.Add (new Vector4 (-3, -5, -3, 0));
			
			levelMap.Add (new Vector4 (-4, -5, -3, 0));
			
			levelMap.Add (new Vector4 (-5, -5, -3, 0));


				}
		// Level 13 has 23 entries, all at y = 0, spanning x from -3 to 2 and z from -3 to 5.
		if (_levelNumber == 13) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));

			levelMap.Add (new Vector4 (-1, 0, 2, 0));

			levelMap.Add (new Vector4 (0, 0, -1, 3));

			levelMap.Add (new Vector4 (0, 0, -2, 1));
			
			
			
			levelMap.Add (new Vector4 (-2, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-1, 0, 1, 0));

			levelMap.Add (new Vector4 (-1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-1, 0, 3, 2));
			
			levelMap.Add (new Vector4 (-1, 0, 4, 2));
			
			levelMap.Add (new Vector4 (-1, 0, 5, 3));
			
			levelMap.Add (new Vector4 (-3, 0, 2, 3));
			
			levelMap.Add (new Vector4 (-3, 0, 3, 0));
			
			levelMap.Add (new Vector4 (-3, 0, 4, 0));
			
			levelMap.Add (new Vector4 (-3, 0, 5, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -1, 0));
			
			levelMap.Add (new Vector4 (0, 0, -3, 3));
			
			levelMap.Add (new Vector4 (-2, 0, -3, 3));
			
			levelMap.Add (new Vector4 (2, 0, -3, 3));
			
			levelMap.Add (new Vector4 (2, 0, -1, 3));
			
			levelMap.Add (new Vector4 (2, 0, -2, 1));
			
			levelMap.Add (new Vector4 (-2, 0, 2, 3));
			
			levelMap.Add (new Vector4 (-2, 0, 4, 0));
			levelMap.Add (new Vector4 (-2, 0, 3, 0));

				}
		
		// Level 14 has 21 entries. All sit at y = 0 except the final (0,-1,0), directly below the
		// origin.
		if (_levelNumber == 14) {
			levelMap.Add (new Vector4 (0, 0, 0, 2));
			
			levelMap.Add (new Vector4 (-1, 0, 0, 1));
			
			levelMap.Add (new Vector4 (-2, 0, 0, 3));
			
			levelMap.Add (new Vector4 (0, 0, 1, 0));
			
			levelMap.Add (new Vector4 (0, 0, 2, 1));
			
			levelMap.Add (new Vector4 (0, 0, -1, 0));
			
			levelMap.Add (new Vector4 (1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (2, 0, 0, 2));
			
			levelMap.Add (new Vector4 (3, 0, 0, 2));
			
			levelMap.Add (new Vector4 (4, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -2, 3));
			
			levelMap.Add (new Vector4 (0, 0, -2, 3));
			
			levelMap.Add (new Vector4 (4, 0, -1, 3));
			
			levelMap.Add (new Vector4 (5, 0, 0, 1));
			
			levelMap.Add (new Vector4 (2, 0, 1, 3));
			
			levelMap.Add (new Vector4 (3, 0, 1, 0));
			
			levelMap.Add (new Vector4 (4, 0, 1, 0));
			
			levelMap.Add (new Vector4 (6, 0, 0, 0));
			
			levelMap.Add (new Vector4 (6, 0, -1, 0));
			
			levelMap.Add (new Vector4 (6, 0, 1, 0));
			
			// The only entry in level 14 off the y = 0 layer.
			levelMap.Add (new Vector4 (0, -1, 0, 0));
		}
		
		// Level 15 has 20 entries, and in every one y equals z. For example, (-1,-2,-2) and
		// (1,-4,-4) sit on a diagonal that drops one in y for each step back in z.
		if (_levelNumber == 15) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-1, -1, -1, 1));
			
			levelMap.Add (new Vector4 (-2, -2, -2, 2));
			
			levelMap.Add (new Vector4 (-3, 0, 0, 3));
			
			levelMap.Add (new Vector4 (-1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-2, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-3, -1, -1, 1));
			
			levelMap.Add (new Vector4 (-2, -1, -1, 0));
			
			levelMap.Add (new Vector4 (-1, -2, -2, 3));
			
			levelMap.Add (new Vector4 (1, -2, -2, 3));
			
			levelMap.Add (new Vector4 (-3, -2, -2, 0));
			
			levelMap.Add (new Vector4 (-3, -3, -3, 1));
			
			levelMap.Add (new Vector4 (-2, -3, -3, 1));
			
			levelMap.Add (new Vector4 (-1, -3, -3, 1));
			
			levelMap.Add (new Vector4 (-1, -4, -4, 1));
			
			levelMap.Add (new Vector4 (-3, -4, -4, 0));
			
			levelMap.Add (new Vector4 (-2, -4, -4, 0));
			
			levelMap.Add (new Vector4 (-4, -4, -4, 0));
			
			levelMap.Add (new Vector4 (1, -4, -4, 0));
			
			levelMap.Add (new Vector4 (0, -4, -4, 3));
		}
		
		// Level 16 has 25 entries, all at y = 0, spanning x from -3 to 3 and z from -4 to 3.
		if (_levelNumber == 16) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (1, 0, 0, 1));
			
			levelMap.Add (new Vector4 (1, 0, -1, 3));
			
			levelMap.Add (new Vector4 (0, 0, -1, 1));
			
			levelMap.Add (new Vector4 (3, 0, -1, 3));
			
			levelMap.Add (new Vector4 (0, 0, 1, 2));
			
			levelMap.Add (new Vector4 (2, 0, 0, 0));
			
			levelMap.Add (new Vector4 (3, 0, 0, 2));
			
			levelMap.Add (new Vector4 (0, 0, 2, 2));
			
			levelMap.Add (new Vector4 (0, 0, 3, 0));
			
			levelMap.Add (new Vector4 (-3, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -1, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -2, 3));
			
			levelMap.Add (new Vector4 (-1, 0, -1, 0));
			
			levelMap.Add (new Vector4 (0, 0, -2, 2));
			
			levelMap.Add (new Vector4 (0, 0, -3, 0));
			
			levelMap.Add (new Vector4 (0, 0, -4, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -4, 0));
			
			levelMap.Add (new Vector4 (-1, 0, -4, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -4, 0));
			
			levelMap.Add (new Vector4 (3, 0, 1, 0));
			
			levelMap.Add (new Vector4 (1, 0, 1, 3));

			levelMap.Add (new Vector4 (-2, 0, 0, 1));
			
			levelMap.Add (new Vector4 (-1, 0, 0, 3));
			
			levelMap.Add (new Vector4 (-1, 0, -2, 2));
		}
		
		// Level 17 has 25 entries at y = 0 with its origin at w = 2. The corners (-4,-4), (-2,-4),
		// (0,-4) and (-4,-2) all carry w = 3.
		if (_levelNumber == 17) {
			levelMap.Add (new Vector4 (0, 0, 0, 2));
			
			levelMap.Add (new Vector4 (0, 0, -1, 1));
			
			levelMap.Add (new Vector4 (1, 0, -2, 3));
			
			levelMap.Add (new Vector4 (1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, 2, 0));
			
			levelMap.Add (new Vector4 (0, 0, 3, 2));
			
			levelMap.Add (new Vector4 (0, 0, 1, 0));
			
			levelMap.Add (new Vector4 (-1, 0, 3, 0));
			
			levelMap.Add (new Vector4 (-1, 0, 0, 2));
			
			levelMap.Add (new Vector4 (0, 0, 4, 0));
			
			levelMap.Add (new Vector4 (0, 0, -2, 1));
			
			levelMap.Add (new Vector4 (0, 0, -3, 1));
			
			levelMap.Add (new Vector4 (2, 0, -2, 0));
			
			levelMap.Add (new Vector4 (2, 0, 0, 3));
			
			levelMap.Add (new Vector4 (-2, 0, 0, 2));
			
			levelMap.Add (new Vector4 (-3, 0, 0, 2));
			
			levelMap.Add (new Vector4 (-4, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-4, 0, -2, 3));
			
			levelMap.Add (new Vector4 (-4, 0, -4, 3));
			
			levelMap.Add (new Vector4 (-2, 0, -4, 3));
			
			levelMap.Add (new Vector4 (0, 0, -4, 3));
			
			levelMap.Add (new Vector4 (-1, 0, -2, 3));
			
			levelMap.Add (new Vector4 (-2, 0, -2, 0));
			
			levelMap.Add (new Vector4 (1, 0, -4, 0));
			levelMap.Add (new Vector4 (2, 0, -4, 3));
		}
		// Level 18 has 22 entries with y from 0 down to -7. The first 16 all keep x = 0; the last
		// six sit at y = -7 with x from -1 to -4.
		if (_levelNumber == 18) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, -2, 1, 0));
			
			levelMap.Add (new Vector4 (0, -2, 0, 2));
			
			levelMap.Add (new Vector4 (0, -3, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, 1, 0));
			
			levelMap.Add (new Vector4 (0, -1, 0, 0));
			
			levelMap.Add (new Vector4 (0, -1, -1, 0));
			
			levelMap.Add (new Vector4 (0, -2, -1, 0));
			
			levelMap.Add (new Vector4 (0, -3, -2, 3));
			
			levelMap.Add (new Vector4 (0, -3, -1, 0));
			
			levelMap.Add (new Vector4 (0, -4, -1, 1));
			
			levelMap.Add (new Vector4 (0, -5, 0, 0));
			
			levelMap.Add (new Vector4 (0, -5, 1, 2));
			
			levelMap.Add (new Vector4 (0, -6, 2, 0));
			
			levelMap.Add (new Vector4 (0, -6, 0, 0));
			
			levelMap.Add (new Vector4 (0, -6, 1, 1));
			
			// From here the level turns off the x = 0 plane, and all remaining entries lie on the
			// y = -7 layer.
			levelMap.Add (new Vector4 (-1, -7, 2, 3));
			
			levelMap.Add (new Vector4 (-2, -7, 1, 0));
			
			levelMap.Add (new Vector4 (-3, -7, 2, 2));
			
			levelMap.Add (new Vector4 (-3, -7, 1, 2));
			
			levelMap.Add (new Vector4 (-3, -7, 0, 3));
			
			levelMap.Add (new Vector4 (-4, -7, 1, 3));

				}
		// Level 19 has 24 entries with x from 0 to 8 and y from -1 to 1. It is not listed in x
		// order; (7,0,0,1) comes second.
		if (_levelNumber == 19) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (7, 0, 0, 1));
			
			levelMap.Add (new Vector4 (4, 0, 0, 2));
			
			levelMap.Add (new Vector4 (2, 0, 0, 3));
			
			levelMap.Add (new Vector4 (1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (5, 0, 0, 2));
			
			levelMap.Add (new Vector4 (4, 0, 1, 0));
			
			levelMap.Add (new Vector4 (5, 0, 1, 3));
			
			levelMap.Add (new Vector4 (6, 0, 0, 3));
			
			levelMap.Add (new Vector4 (7, 0, 1, 1));
			
			levelMap.Add (new Vector4 (7, 0, -1, 1));
			
			levelMap.Add (new Vector4 (6, 0, -1, 0));
			
			levelMap.Add (new Vector4 (5, 0, -1, 3));
			
			// The only entry in level 19 above y = 0.
			levelMap.Add (new Vector4 (5, 1, -1, 0));
			
			levelMap.Add (new Vector4 (5, -1, -2, 0));
			
			levelMap.Add (new Vector4 (5, -1, -3, 2));
			
			levelMap.Add (new Vector4 (5, -1, -4, 3));
			
			levelMap.Add (new Vector4 (6, -1, -3, 0));
			
			levelMap.Add (new Vector4 (7, -1, -3, 0));
			
			levelMap.Add (new Vector4 (8, 0, 0, 0));
			
			levelMap.Add (new Vector4 (8, 0, -1, 3));
			
			levelMap.Add (new Vector4 (7, -1, -4, 3));
			
			levelMap.Add (new Vector4 (3, -1, -3, 3));
			
			levelMap.Add (new Vector4 (3, -1, -4, 0));
				}
		
		// Level 20 has 25 entries. It opens with four w = 2 entries along x from 0 to 3 at y = 0,
		// z = 0.
		if (_levelNumber == 20) {
			levelMap.Add (new Vector4 (0, 0, 0, 2));
			
			levelMap.Add (new Vector4 (1, 0, 0, 2));
			
			levelMap.Add (new Vector4 (2, 0, 0, 2));
			
			levelMap.Add (new Vector4 (3, 0, 0, 2));
			
			// Starting here, y rises by one as z falls by one, through (3,4,-4): (3,1,-1),
			// (3,2,-2), (3,3,-3), (3,4,-4).
			levelMap.Add (new Vector4 (3, 1, -1, 2));
			
			levelMap.Add (new Vector4 (3, 2, -2, 2));
			
			levelMap.Add (new Vector4 (3, 3, -3, 0));
			
			levelMap.Add (new Vector4 (3, 4, -4, 0));
			
			levelMap.Add (new Vector4 (3, 3, -4, 0));
			
			levelMap.Add (new Vector4 (3, 3, -5, 1));
			
			levelMap.Add (new Vector4 (3, 2, -5, 1));
			
			levelMap.Add (new Vector4 (3, 2, -3, 2));
			
			levelMap.Add (new Vector4 (3, 2, -4, 3));
			
			levelMap.Add (new Vector4 (-1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, 1, 0));
			
			levelMap.Add (new Vector4 (-1, -1, -1, 2));
			
			levelMap.Add (new Vector4 (-1, -2, -2, 2));
			
			levelMap.Add (new Vector4 (-1, -2, -3, 0));
			
			levelMap.Add (new Vector4 (0, -1, 2, 0));
			
			levelMap.Add (new Vector4 (0, -2, 3, 0));
			
			levelMap.Add (new Vector4 (-2, -1, 0, 0));
			
			levelMap.Add (new Vector4 (-3, -2, 0, 0));
			
			levelMap.Add (new Vector4 (-3, -2, 1, 0));
			
			levelMap.Add (new Vector4 (-3, -2, 3, 3));
			
			levelMap.Add (new Vector4 (-1, -2, 3, 3));
				}
		
		// Level 21 has 29 entries. The first 20 lie at y = 0, and the last 9 lie six layers down
		// at y = -6.
		if (_levelNumber == 21) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, -1, 2));
			
			levelMap.Add (new Vector4 (0, 0, -2, 2));
			
			levelMap.Add (new Vector4 (0, 0, -3, 2));
			
			levelMap.Add (new Vector4 (-1, 0, -3, 1));
			
			levelMap.Add (new Vector4 (1, 0, -3, 1));
			
			levelMap.Add (new Vector4 (2, 0, -3, 3));
			
			levelMap.Add (new Vector4 (0, 0, -4, 3));
			
			// These entries trace the x = -2 column from z = -3 to -7, the z = -7 row from x = -2
			// to 2, and the x = 2 column back up to z = -4, closing a loop with (2,0,-3).
			levelMap.Add (new Vector4 (-2, 0, -3, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -4, 2));
			
			levelMap.Add (new Vector4 (-2, 0, -5, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -6, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -7, 0));
			
			levelMap.Add (new Vector4 (-1, 0, -7, 0));
			
			levelMap.Add (new Vector4 (0, 0, -7, 0));
			
			levelMap.Add (new Vector4 (1, 0, -7, 0));
			
			levelMap.Add (new Vector4 (2, 0, -7, 0));
			
			levelMap.Add (new Vector4 (2, 0, -6, 0));
			
			levelMap.Add (new Vector4 (2, 0, -5, 0));
			
			levelMap.Add (new Vector4 (2, 0, -4, 0));
			
			// The first of the nine entries on the y = -6 layer, which spans x from -1 to 1 and z
			// from -3 to -6.
			levelMap.Add (new Vector4 (1, -6, -5, 1));
			
			levelMap.Add (new Vector4 (1, -6, -6, 0));
			
			levelMap.Add (new Vector4 (0, -6, -6, 0));
			
			levelMap.Add (new Vector4 (1, -6, -4, 3));
			
			levelMap.Add (new Vector4 (0, -6, -4, 0));
			
			levelMap.Add (new Vector4 (-1, -6, -3, 0));
			
			levelMap.Add (new Vector4 (-1, -6, -5, 1));
			
			levelMap.Add (new Vector4 (-1, -6, -6, 3));
			levelMap.Add (new Vector4 (-1, -6, -4, 0));

				}
		// Level 22 has 24 entries with y from -4 to 4.
		if (_levelNumber == 22) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, 1, 0));
			
			levelMap.Add (new Vector4 (0, 0, 2, 0));
			
			levelMap.Add (new Vector4 (0, 0, 3, 0));
			
			levelMap.Add (new Vector4 (0, 0, 4, 2));
			
			// From (0,0,4) through (0,4,8), y and z rise together one step at a time, as do the x
			// = -1 entries beside them.
			levelMap.Add (new Vector4 (0, 1, 5, 2));
			
			levelMap.Add (new Vector4 (-1, 0, 4, 3));
			
			levelMap.Add (new Vector4 (-1, 1, 5, 3));
			
			levelMap.Add (new Vector4 (0, 2, 6, 1));
			
			levelMap.Add (new Vector4 (-1, 2, 6, 1));
			
			levelMap.Add (new Vector4 (0, 3, 7, 3));
			
			levelMap.Add (new Vector4 (-1, 3, 7, 0));
			
			levelMap.Add (new Vector4 (-1, 4, 8, 0));

			levelMap.Add (new Vector4 (0, 4, 8, 0));
			// The second half of level 22 descends instead, reaching y = -4 at z = 0.
			levelMap.Add (new Vector4 (0, -2, 2, 1));
			
			levelMap.Add (new Vector4 (-1, -2, 2, 3));
			
			levelMap.Add (new Vector4 (-1, -3, 1, 3));
			
			levelMap.Add (new Vector4 (0, -3, 1, 0));
			
			levelMap.Add (new Vector4 (0, -4, 0, 0));
			
			levelMap.Add (new Vector4 (-1, -4, 0, 0));
			
			levelMap.Add (new Vector4 (-3, -4, 0, 0));
			
			levelMap.Add (new Vector4 (-2, -3, 1, 1));
			
			levelMap.Add (new Vector4 (-2, -4, 0, 1));
			
			levelMap.Add (new Vector4 (-3, -3, 1, 0));
				}
		// Level 23 has 30 entries. Every entry with x of 1 or more has y = x - 1, with three z
		// values (-1, 0, 1) per x, giving 12 such entries from x = 1 to 4. Entries with x of 0 or
		// less stay at y = 0.
		if (_levelNumber == 23) {
			levelMap.Add (new Vector4 (0, 0, 0, 2));
			
			levelMap.Add (new Vector4 (0, 0, 1, 0));
			
			levelMap.Add (new Vector4 (0, 0, -1, 0));
			
			levelMap.Add (new Vector4 (1, 0, -1, 0));
			
			levelMap.Add (new Vector4 (1, 0, 1, 0));
			
			levelMap.Add (new Vector4 (2, 1, 1, 0));
			
			levelMap.Add (new Vector4 (2, 1, -1, 0));
			
			levelMap.Add (new Vector4 (3, 2, -1, 0));
			
			levelMap.Add (new Vector4 (3, 2, 1, 0));
			
			levelMap.Add (new Vector4 (4, 3, 1, 0));

			levelMap.Add (new Vector4 (4, 3, -1, 2));
			levelMap.Add (new Vector4 (1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (2, 1, 0, 2));
			
			levelMap.Add (new Vector4 (3, 2, 0, 2));
			
			levelMap.Add (new Vector4 (4, 3, 0, 2));
			
			levelMap.Add (new Vector4 (-1, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-1, 0, -1, 2));
			
			levelMap.Add (new Vector4 (-2, 0, 0, 3));
			
			levelMap.Add (new Vector4 (-3, 0, 0, 1));
			
			levelMap.Add (new Vector4 (-2, 0, -1, 1));
			
			levelMap.Add (new Vector4 (-3, 0, -1, 3));
			
			levelMap.Add (new Vector4 (-4, 0, 0, 2));
			
			levelMap.Add (new Vector4 (-5, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-4, 0, -1, 0));
			
			levelMap.Add (new Vector4 (-1, 0, -2, 3));
			
			levelMap.Add (new Vector4 (-1, 0, -4, 2));
			
			levelMap.Add (new Vector4 (-1, 0, -5, 2));
			
			levelMap.Add (new Vector4 (-1, 0, -6, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -4, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -6, 3));
				}
		// Level 24 has 24 entries, all at y = 0. Ten of them carry w = 3, clustered in the z = -4
		// to -7 rows.
		if (_levelNumber == 24) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (0, 0, -1, 0));
			
			levelMap.Add (new Vector4 (0, 0, -2, 0));
			
			levelMap.Add (new Vector4 (0, 0, -3, 0));
			
			levelMap.Add (new Vector4 (0, 0, -4, 0));
			
			levelMap.Add (new Vector4 (-1, 0, -3, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -3, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -3, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -7, 0));
			
			levelMap.Add (new Vector4 (-5, 0, -4, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -4, 3));
			
			levelMap.Add (new Vector4 (-3, 0, -6, 3));
			
			levelMap.Add (new Vector4 (-2, 0, -7, 0));
			
			levelMap.Add (new Vector4 (0, 0, -7, 3));
			
			levelMap.Add (new Vector4 (-1, 0, -5, 3));

			levelMap.Add (new Vector4 (0, 0, -5, 3));
			
			levelMap.Add (new Vector4 (1, 0, -6, 3));
			
			levelMap.Add (new Vector4 (-1, 0, -7, 3));
			
			levelMap.Add (new Vector4 (-1, 0, -6, 3));
			
			levelMap.Add (new Vector4 (1, 0, -7, 3));
			
			// The only w = 1 entry in level 24.
			levelMap.Add (new Vector4 (0, 0, -6, 1));
			
			levelMap.Add (new Vector4 (2, 0, -6, 0));
			
			levelMap.Add (new Vector4 (3, 0, -6, 2));
			levelMap.Add (new Vector4 (3, 0, -7, 3));
				}
		// Level 25 has 29 entries. The first 20 lie at y = 0, eight lie at y = -5 with w = 1, and
		// one lies at y = -11.
		if (_levelNumber == 25) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (5, 0, -3, 1));
			
			levelMap.Add (new Vector4 (3, 0, -1, 2));
			
			levelMap.Add (new Vector4 (1, 0, -3, 3));
			
			levelMap.Add (new Vector4 (0, 0, -1, 0));
			
			levelMap.Add (new Vector4 (0, 0, -2, 0));
			
			levelMap.Add (new Vector4 (0, 0, -3, 0));
			
			levelMap.Add (new Vector4 (3, 0, -3, 3));
			
			levelMap.Add (new Vector4 (3, 0, -2, 3));
			
			levelMap.Add (new Vector4 (3, 0, -4, 3));
			
			levelMap.Add (new Vector4 (3, 0, 0, 2));
			
			levelMap.Add (new Vector4 (2, 0, 0, 0));
			
			levelMap.Add (new Vector4 (4, 0, -3, 0));
			
			levelMap.Add (new Vector4 (3, 0, -5, 0));
			
			levelMap.Add (new Vector4 (3, 0, -6, 2));
			
			levelMap.Add (new Vector4 (4, 0, -6, 3));
			
			levelMap.Add (new Vector4 (6, 0, -3, 3));
			
			levelMap.Add (new Vector4 (6, 0, -4, 0));
			
			levelMap.Add (new Vector4 (6, 0, -5, 0));
			
			levelMap.Add (new Vector4 (6, 0, -6, 0));

			// These eight y = -5 entries cover every x from 3 to 5 and z from -3 to -5 except the
			// centre (4,-4), forming a ring of w = 1 entries.
			levelMap.Add (new Vector4 (4, -5, -3, 1));
			
			levelMap.Add (new Vector4 (5, -5, -3, 1));
			
			levelMap.Add (new Vector4 (3, -5, -3, 1));
			
			levelMap.Add (new Vector4 (3, -5, -4, 1));
			
			levelMap.Add (new Vector4 (5, -5, -4, 1));
			
			levelMap.Add (new Vector4 (5, -5, -5, 1));
			
			levelMap.Add (new Vector4 (3, -5, -5, 1));
			
			levelMap.Add (new Vector4 (4, -5, -5, 1));
			
			// Shares x = 4 and z = -4 with the centre missing from the ring above, six layers
			// further down at y = -11.
			levelMap.Add (new Vector4 (4, -11, -4, 0));

				}
		// Level 26 has 35 entries, all at y = 0, spanning x from -6 to 3 and z from 0 to -9. The x
		// = 0 column is complete from z = 0 down to -9.
		if (_levelNumber == 26) {
			levelMap.Add (new Vector4 (0, 0, 0, 0));
			
			levelMap.Add (new Vector4 (-4, 0, -9, 1));
			
			levelMap.Add (new Vector4 (-4, 0, -3, 0));
			
			levelMap.Add (new Vector4 (-2, 0, -3, 3));
			
			levelMap.Add (new Vector4 (0, 0, -1, 0));
			
			levelMap.Add (new Vector4 (0, 0, -2, 0));
			
			levelMap.Add (new Vector4 (0, 0, -3, 2));
			
			levelMap.Add (new Vector4 (0, 0, -4, 2));
			
			levelMap.Add (new Vector4 (0, 0, -5, 2));
			
			levelMap.Add (new Vector4 (0, 0, -6, 2));
			
			levelMap.Add (new Vector4 (-1, 0, -6, 3));
			
			levelMap.Add (new Vector4 (1, 0, -6, 2));
			
			levelMap.Add (new Vector4 (2, 0, -6, 2));
			
			levelMap.Add (new Vector4 (3, 0, -6, 0));
			
			levelMap.Add (new Vector4 (0, 0, -7, 0));
			
			levelMap.Add (new Vector4 (0, 0, -8, 0));
			
			levelMap.Add (new Vector4 (0, 0, -9, 0));
			
			levelMap.Add (new Vector4 (-1, 0, -9, 0));
			
			levelMap.Add (new Vector4 (-1, 0, -3, 0));
			
			levelMap.Add (new Vector4 (-3, 0, -3, 3));
			
			levelMap.Add (new Vector4 (-5, 0, -3, 3));
			
			levelMap.Add (new Vector4 (-6, 0, -3, 0));
			
			levelMap.Add (new Vector4 (-6, 0, -4, 0));
			
			levelMap.Add (new Vector4 (-6, 0, -5, 0));
			
			// Together with the x = -5 and x = -3 entries around z = -5 to -7, these form the w =
			// 3 cluster on the left side of level 26.
			levelMap.Add (new Vector4 (-3, 0, -9, 3));
			
			levelMap.Add (new Vector4 (-5, 0, -9, 0));
			
			levelMap.Add (new Vector4 (-6, 0, -9, 0));
			
			levelMap.Add (new Vector4 (-6, 0, -8, 0));
			
			levelMap.Add (new Vector4 (-6, 0, -7, 0));
			
			levelMap.Add (new Vector4 (-6, 0, -6, 0));
			
			levelMap.Add (new Vector4 (-5, 0, -5, 0));
			
			levelMap.Add (new Vector4 (-5, 0, -6, 3));
			
			levelMap.Add (new Vector4 (-3, 0, -6, 3));
			
			levelMap.Add (new Vector4 (-3, 0, -5, 3));
			
			levelMap.Add (new Vector4 (-3, 0, -7, 3));
				}





		// Returns the list built by the matching branch, or the still-empty list when _levelNumber
		// matched no branch.
		return levelMap;
	}

}
