/*
 * Pairs a chat post with the GameObject it belongs under.
 */
using UnityEngine;

public class DoubtTwoStoryChatReadMarkDto {
       
   public DoubtTwoStoryChatPostDto ReadingPost { get; set; }
    public GameObject Parent { get; set; }
}
