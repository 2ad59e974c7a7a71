/*
 * Holds the UI references for one leaderboard row: picture, rank, name, score and crown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenvivan.Facebook
{
    public class ELVOVEXFacebookLeaderboardItem : MonoBehaviour
    {
        public Image sp_img;
        public Text rank_num_text;
        public Text name_text;
        public Text score_text;
        public Image crown;
    }
}
