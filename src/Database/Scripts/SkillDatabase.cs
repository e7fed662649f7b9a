/*
 * Context-menu command that rebuilds skills from the SkillDatabaseEntry assets in a Resources
 * "Skills" folder. Slots follow the same id rules as the other databases. The lists, however, are
 * ordered by the integer at the start of each asset name, before its first '-'. That order decides
 * which unnumbered skill takes which free slot, and the order in which out-of-range skills are
 * appended.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Database.Scripts
{
    [CreateAssetMenu(fileName = "New Skills Database", menuName = "Database/Skills/Skills Database")]
    public class SkillDatabase : ScriptableObject
    {
        public List<SkillDatabaseEntry> skills;

        [ContextMenu("Add Skills - Set Ids")]
        public void AddSkillsToDatabaseAndSetIds()
        {
            skills = new List<SkillDatabaseEntry>();


            var skillsEntries = Resources.LoadAll<SkillDatabaseEntry>("Skills");

            if (skillsEntries == null) return;
            // Every asset name must start with digits and a '-'. With no '-', IndexOf gives -1 and
            // Substring throws, and a non-numeric prefix makes int.Parse throw. The numeric sort
            // puts "2-" before "10-", which string order would not.
            var SkillsList = skillsEntries.OrderBy(i => int.Parse(i.name.Substring(0, i.name.IndexOf('-')))).ToList();

            var withId = SkillsList.Where(i => i.id != -1 && i.id < SkillsList.Count).OrderBy(i => int.Parse(i.name.Substring(0, i.name.IndexOf('-'))))
                .ToList();
            var withIdButOutOfRange =
                SkillsList.Where(i => i.id != -1 && !(i.id < SkillsList.Count)).OrderBy(i => int.Parse(i.name.Substring(0, i.name.IndexOf('-')))).ToList();
            // Entries with id -1 or lower fill the free slots. If there are more free slots than
            // such entries, the remaining slots are skipped.
            var withoutId = SkillsList.Where(i => i.id <= -1).ToList();

            int count = 0;
            for (int i = 0; i < SkillsList.Count; i++)
            {
                SkillDatabaseEntry occurrence = withId.Find(e => e.id == i);
                if (occurrence != null)
                {
                    skills.Add(occurrence);
                }
                else if (count < withoutId.Count)
                {
                    withoutId[count].id = i;
                    occurrence = withoutId[count];
                    count++;
                    skills.Add(occurrence);
                }
            }

            foreach (var item in withIdButOutOfRange)
            {
                skills.Add(item);
            }
        }
    }
}
