/*
 * Rebuilds the enemies list from every EnemyDatabaseEntry asset in a Resources "Enemies" folder,
 * run from the inspector context menu. Entries are grouped by id, and slots 0 to count-1 are
 * filled in order. Entries without an id receive the free slots, and entries whose ids are beyond
 * the count are appended last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Database.Scripts
{
    [CreateAssetMenu(fileName = "New Enemy Database", menuName = "Database/Enemies/Enemy Database")]
    public class EnemyDatabase : ScriptableObject
    { 
        public List<EnemyDatabaseEntry> enemies;

        [ContextMenu("Add Enemies - Set Ids")]
        public void AddEnemiesToDatabaseAndSetIds()
        {
            // The list is replaced before loading, so an early return leaves it empty.
            enemies = new List<EnemyDatabaseEntry>();

                // ReSharper disable once InconsistentNaming
            EnemyDatabaseEntry[] all_entries = Resources.LoadAll<EnemyDatabaseEntry>("Enemies");
            
            if (all_entries == null) return;
            
            List<EnemyDatabaseEntry> enemiesList = all_entries.OrderBy(i => i.id).ToList();
            
            List<EnemyDatabaseEntry> enemiesListWithIdAssigned = enemiesList.Where(i => i.id != -1 && i.id < enemiesList.Count).OrderBy(i => i.id).ToList();
            List<EnemyDatabaseEntry> enemiesListWithInvalidIds = enemiesList.Where(i => i.id != -1 && i.id >= enemiesList.Count).OrderBy(i => i.id).ToList();
            // Any id of -1 or lower counts as missing. Ids below -1 also fall into the first list,
            // but they never match a slot.
            List<EnemyDatabaseEntry> enemiesListWithoutId = enemiesList.Where(i => i.id <= -1).ToList();

            int takenFreeAbilityId = 0;
            
            // Every slot 0..count-1 gets either the entries already holding that id or, while any
            // remain, the next entry without an id. Example: four entries with ids 0, 2, -1, -1
            // become 0, 2, then the first -1 becomes 1 and the second becomes 3.
            for (int i = 0; i < enemiesList.Count; i++)
            {
                EnemyDatabaseEntry entry = enemiesListWithIdAssigned.Find(e => e.id == i);
                if (entry != null)
                {
                    // All entries sharing id i are added, so duplicates stay next to each other.
                    enemies.AddRange(enemiesListWithIdAssigned.FindAll(e => e.id == i));
                }
                else if (takenFreeAbilityId < enemiesListWithoutId.Count)
                {
                    // Writes the new id into the asset itself.
                    enemiesListWithoutId[takenFreeAbilityId].id = i;
                    entry = enemiesListWithoutId[takenFreeAbilityId];
                    takenFreeAbilityId++;
                    enemies.Add(entry);
                }
            }
            
            // Ids at or above the entry count keep their values and go after the numbered slots,
            // in id order.
            foreach (EnemyDatabaseEntry entry in enemiesListWithInvalidIds)
            {
                enemies.Add(entry);
            }
        }
    }
}
