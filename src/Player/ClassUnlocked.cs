/*
 * Tracks one unlocked class's progress: its id, type, current level, experience gained in that
 * level and the experience needed for the next one. It is built either from a database entry at a
 * starting level or from a saved ClassUnlockedSerializable, and GetSerializableClass produces that
 * saved form again. UpdateClass moves to a new level and fetches the next threshold from the
 * global databases controller.
 */
using System;
using System.Linq;

namespace Player
{
    [Serializable]
    public class ClassUnlocked
    {
        public int id;
        public ClassType classType;
        public int currentLevel;
        public int experienceCurrentLevel;
        public int experienceToNextLevel;

        public ClassUnlocked(ClassDatabaseEntry classEntry, int startingLevel)
        {
            id = classEntry.id;
            currentLevel = startingLevel;
            experienceCurrentLevel = 0;
            // LINQ First throws InvalidOperationException if no entry has the starting level; with
            // startingLevel 1, the threshold comes from the entry whose level is 1.
            experienceToNextLevel =
                classEntry.experienceToNextLevels.First(x => x.level == currentLevel).experienceToNextLevel;
            classType = classEntry.classType;
        }
        
        /// <summary>
        /// Copies saved values directly with no database lookup, so the stored threshold is
        /// restored as it was saved.
        /// </summary>
        public ClassUnlocked(ClassUnlockedSerializable classUnlocked)
        {
            id = classUnlocked.id;
            currentLevel = classUnlocked.currentLevel;
            experienceCurrentLevel = classUnlocked.experienceCurrentLevel;
            experienceToNextLevel = classUnlocked.experienceToNextLevel;
            classType = classUnlocked.classType;
        }

        public void UpdateClass(int level)
        {
            currentLevel = level;
            // Experience restarts at zero for the new level before its threshold is looked up.
            experienceCurrentLevel = 0;
            experienceToNextLevel = GameController.databasesController.GetClassExperienceToNextLevel(classType, level);
        }

        public ClassType ClassType
        {
            get => classType;
            set => classType = value;
        }
        
        public int CurrentLevel
        {
            get => currentLevel;
            set => currentLevel = value;
        }
        
        public int ExperienceCurrentLevel
        {
            get => experienceCurrentLevel;
            set => experienceCurrentLevel = value;
        }
        
        public int ExperienceToNextLevel
        {
            get => experienceToNextLevel;
            set => experienceToNextLevel = value;
        }

        /// <summary>
        /// Copies the same five fields the restoring constructor reads, so saving and loading
        /// round-trip.
        /// </summary>
        public ClassUnlockedSerializable GetSerializableClass()
        {
            return new ClassUnlockedSerializable()
            {
                id = id,
                classType = classType,
                currentLevel = currentLevel,
                experienceCurrentLevel = experienceCurrentLevel,
                experienceToNextLevel = experienceToNextLevel,
            };
        }
    }
}
