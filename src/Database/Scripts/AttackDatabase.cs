/*
 * Rebuilds the attack list from AttackDatabaseEntry assets loaded from Resources/Attacks, run from
 * the inspector context menu. Ids within 0 to Count-1 keep their slot, unnumbered entries fill the
 * free slots, and larger ids go last.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Database.Scripts
{
    [CreateAssetMenu(fileName = "New Attack Database", menuName = "Database/Attacks/Attacks Database")]
    public class AttackDatabase : ScriptableObject
    {
        public List<AttackDatabaseEntry> attacks;

        [ContextMenu("Add Attacks - Set Ids")]
        public void AddAttacksToDatabaseAndSetIds()
        {
            // Starts empty, so each run replaces the earlier contents.
            attacks = new List<AttackDatabaseEntry>();
            var entries = Resources.LoadAll<AttackDatabaseEntry>("Attacks");

            if (entries == null)
            {
                return;
            }

            List<AttackDatabaseEntry> attacksList = entries.OrderBy(i => i.id).ToList();

            List<AttackDatabaseEntry> withoutNoIdFilled = attacksList.Where(i => i.id != -1 && i.id < attacksList.Count).OrderBy(i => i.id).ToList();
            List<AttackDatabaseEntry> withNoIdFilled = attacksList.Where(i => i.id != -1 && !(i.id < attacksList.Count)).OrderBy(i => i.id).ToList();
            List<AttackDatabaseEntry> noIdFilled = attacksList.Where(i => i.id <= -1).ToList();

            var currentNoId = 0;

            for (int i = 0; i < attacksList.Count; i++)
            {
                // Find takes the first match, so duplicate ids add only one entry. Example: ids 0,
                // -1, 2, 7 (Count 4) yield 0, 1, 2, 7, with slot 3 left empty.
                var entryToAdd = withoutNoIdFilled.Find((e) => e.id == i);

                if (entryToAdd != null)
                {
                    attacks.Add(entryToAdd);
                    continue;
                }

                // Ids below -1 other than -1 count here too, so they are renumbered; ids -1 to -N
                // pass neither filter above. If ids 0..Count-1 have gaps but too few unnumbered
                // entries remain, the remaining gaps are left unfilled.
                if (currentNoId >= noIdFilled.Count)
                {
                    continue;
                }

                // Changes the loaded entry's own id, not only this list.
                noIdFilled[currentNoId].id = i;
                entryToAdd = noIdFilled[currentNoId];
                currentNoId++;

                attacks.Add(entryToAdd);
            }

            // Ids at or above Count follow in ascending order, so their index differs from their
            // id.
            foreach (var attack in withNoIdFilled)
            {
                attacks.Add(attack);
            }
        }
    }
}
