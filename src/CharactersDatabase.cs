/*
 * Context-menu command that rebuilds characters from every CharactersDatabaseEntry in a Resources
 * "Characters" folder so that list index equals id. Ids in 0..Count-1 keep their slot. Unnumbered
 * entries and repeats of a taken id are renumbered into free slots. Larger ids are appended last.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "New Characters Database", menuName = "Database/Characters/Characters Database")]
public class CharactersDatabase : ScriptableObject
{
    public List<CharactersDatabaseEntry> characters;
    
    [ContextMenu("Add characters - Set Ids")]
    public void AddCharactersToDatabaseAndSetIds()
    {
        characters = new List<CharactersDatabaseEntry>();


        var charactersEntries = Resources.LoadAll<CharactersDatabaseEntry>("Characters");

        if (charactersEntries == null) return;
        var charactersList = charactersEntries.OrderBy(i => i.id).ToList();

        var withId = charactersList.Where(i => i.id != -1 && i.id < charactersList.Count).OrderBy(i => i.id).ToList();
        var withIdButOutOfRange =
            charactersList.Where(i => i.id != -1 && !(i.id < charactersList.Count)).OrderBy(i => i.id).ToList();
        // Entries repeating an id already taken fill gaps like unnumbered ones.
        var duplicateIds = withId.Where(i => i.id >= 0).GroupBy(i => i.id).SelectMany(g => g.Skip(1)).ToList();
        // Gaps left by out-of-range ids can outnumber these entries; those gaps stay unfilled.
        var withoutId = charactersList.Where(i => i.id <= -1).Concat(duplicateIds).ToList();

        int count = 0;
        for (int i = 0; i < charactersList.Count; i++)
        {
            CharactersDatabaseEntry occurrence = withId.Find(e => e.id == i);
            if (occurrence != null)
            {
                characters.Add(occurrence);
            }
            else if (count < withoutId.Count)
            {
                // This overwrites the id stored on the entry asset itself.
                withoutId[count].id = i;
                occurrence = withoutId[count];
                count++;
                characters.Add(occurrence);
            }
        }

        foreach (var item in withIdButOutOfRange)
        {
            characters.Add(item);
        }
    }
}
