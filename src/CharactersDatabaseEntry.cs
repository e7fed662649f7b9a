/*
 * Character asset with a name identifier and world and face sprites; id starts at -1 so
 * CharactersDatabase assigns it a free slot.
 */
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "New Character", menuName = "Database/Characters/Character")]
public class CharactersDatabaseEntry : ScriptableObject
{
    public int id = -1;
    
    public string nameIdentifier;

    [MyBox.Separator("World Sprites")]
    public Sprite worldSprite;

    public Sprite faceSprite;
}
