/*
 * Asset holding an editable colour list, created from the asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName="PlayerColor", menuName="ScriptableObjects/PlayerColors", order=1)]
public class PlayerColors : ScriptableObject
{

    public List<Color> Colors;

}
