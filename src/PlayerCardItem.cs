/*
 * Shows one owned card inside a list cell and marks whether it is already picked. Each draw method
 * looks the card up through PlayerData by index, turns on exactly one of four backgrounds (batter,
 * pitcher, staff, cheer) and hands that background to DrawPlayerCard together with a selection
 * flag. Three parallel method families differ only in which Card_Utill enchant-data arrays the
 * flag is checked against (material, evolution, grade) and in how a type-2 index is split between
 * staff and cheer cards. Init variants also point the button at a target, Update variants only
 * redraw, and Cover variants force the flag to 2. The last card looked up for each kind stays in
 * its field, and Get_Index and Get_serial read those fields back.
 */
using UnityEngine;
using Data_Base;
using Util;

public class PlayerCardItem : MonoBehaviour
{
    // Private Variables
    private BatterInfo bat;
    private PitcherInfo pit;
    private StaffInfo staff;
    private CheerInfo cheer;

    /// <summary>
    /// Drawn card object per background slot, indexed like m_CardBG (0 batter, 1 pitcher, 2 staff,
    /// 3 cheer). Each draw passes the slot's current object to DrawPlayerCard and stores what it
    /// returns. A slot therefore starts as null, and each later call passes the earlier object back
    /// in.
    /// </summary>
    private GameObject[] m_Card = new GameObject[4];

    //설정값
    public GameObject[] m_CardBG;
    /// <summary>
    /// Overlay shown by DrawEmptyCard; no draw method hides it again.
    /// </summary>
    public GameObject m_EmptyCard;


    /// <summary>
    /// Shared scratch fields: i is the loop counter of every SelectCheck variant and nSelect is its
    /// result. Both are overwritten on each call.
    /// </summary>
    private int i, nSelect;
    /// <summary>
    /// Index passed in by the latest Init or Update call and returned unchanged by Get_Index. The
    /// Cover methods leave it as it was.
    /// </summary>
    private int m_nNameIndex;

    //선택 유무 판단
    private int SelectCheck(int type)
    {
        // Returns 2 when the card of the given kind is already in the matching material array,
        // else 0. The field for that kind (bat, pit, staff or cheer) must already hold the card,
        // which is why callers assign it on the line before the call.
        nSelect = 0;
        // Type 0 is batter, 1 pitcher and 2 staff. Any other value, not just 3, falls to the cheer
        // branch.
        if (type == 0)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.matBat.Length; i++)
            {
                // Empty array slots are null and skipped. The match is by serial_idx, not by the
                // index used to look the card up.
                if (Card_Utill.GetInstance().m_stEnchantData.matBat[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.matBat[i].serial_idx == bat.serial_idx)
                {
                    // 2 is the selection value DrawPlayerCard receives; the first match ends the
                    // search.
                    nSelect = 2;
                    break;
                }
            }
        }
        else if (type == 1)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.matPit.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.matPit[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.matPit[i].serial_idx == pit.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }
        else if (type == 2)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.matSttaf.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.matSttaf[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.matSttaf[i].serial_idx == staff.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }
        else
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.matCheer.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.matCheer[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.matCheer[i].serial_idx == cheer.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }

        // With no match, or a zero-length array, nSelect stays at the 0 set on entry.
        return nSelect;
    }
   // 재료 선택
   public void InitDrawCard(int type, int nameIndex, int index, int select, HavePlayerInfo have, GameObject target)
   {
       // Initialize a button message for card selection
       m_nNameIndex = nameIndex;
       // Only the Init variants set the target, so one of them must run before the Update calls
       // for a click on this cell to reach target.
       GetComponent<UIButtonMessage>().target = target;

       // A type outside 0 to 2 draws nothing and leaves the backgrounds as they were, though the
       // name index and target are already set.
       if(type == 0)
       {
           m_CardBG[0].SetActive(true);
           m_CardBG[1].SetActive(false);
           m_CardBG[2].SetActive(false);
           m_CardBG[3].SetActive(false);
           // index and have select which owned batter PlayerData returns; the result replaces bat.
           bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
           // SelectCheck runs after bat is assigned on the line above, since it compares against
           // that field. The flag is 2 if this batter is already a chosen material, else 0.
           m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], SelectCheck(0));
       }
       else if(type == 1)
       {
           m_CardBG[1].SetActive(true);
           m_CardBG[0].SetActive(false);
           m_CardBG[2].SetActive(false);
           m_CardBG[3].SetActive(false);
           pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
           m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], SelectCheck(1));
       }
       else if(type == 2)
       {
           // Staff and cheer cards share type 2 and are told apart by index. Below 800000 means
           // staff, so 799999 draws a coach card in slot 2, while 800000 or more draws a cheer
           // card in slot 3.
           if(index < 800000)
           {
               m_CardBG[2].SetActive(true);
               m_CardBG[0].SetActive(false);
               m_CardBG[1].SetActive(false);
               m_CardBG[3].SetActive(false);
               staff = PlayerData.GetInstance().GetStaffByIndex(index, have);
               m_Card[2] = DrawPlayerCard.GetInstance().DrawCoachCard(staff, m_CardBG[2].transform, m_Card[2], SelectCheck(2));
           }
           else
           {
               m_CardBG[2].SetActive(false);
               m_CardBG[0].SetActive(false);
               m_CardBG[1].SetActive(false);
               m_CardBG[3].SetActive(true);
               cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
               m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], SelectCheck(3));
           }
       }
   }
    /// <summary>
    /// Same lookup and drawing as InitDrawCard, but leaves the button target alone, for refreshing
    /// a cell whose target is already set. The selected flag is recomputed from the material
    /// arrays.
    /// </summary>
    public void UpdateDrawCard(int type, int nameIndex, int index, int select, HavePlayerInfo have, GameObject target)
    {
        m_nNameIndex = nameIndex;

        if (type == 0)
        {
            m_CardBG[0].SetActive(true);
            m_CardBG[1].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
            m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], SelectCheck(0));
        }
        else if (type == 1)
        {
            m_CardBG[1].SetActive(true);
            m_CardBG[0].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
            m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], SelectCheck(1));
        }
        else if (type == 2)
        {
            if (index < 800000)
            {
                m_CardBG[2].SetActive(true);
                m_CardBG[0].SetActive(false);
                m_CardBG[1].SetActive(false);
                m_CardBG[3].SetActive(false);
                staff = PlayerData.GetInstance().GetStaffByIndex(index, have);
                m_Card[2] = DrawPlayerCard.GetInstance().DrawCoachCard(staff, m_CardBG[2].transform, m_Card[2], SelectCheck(2));
            }
            else
            {
                m_CardBG[2].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[1].SetActive(false);
                m_CardBG[3].SetActive(true);
                cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
                m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], SelectCheck(3));
            }
        }
    }
    // 선택된 카드 커버 만들기
    public void UpdateDrawCardCover(int type, int index, HavePlayerInfo have)
    {
        // Draws the card with the flag fixed at 2, so it shows as selected whether or not it is in
        // any material array. m_nNameIndex is not changed.
        if (type == 0)
        {
            m_CardBG[0].SetActive(true);
            m_CardBG[1].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
            m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], 2);
        }
        else if (type == 1)
        {
            m_CardBG[1].SetActive(true);
            m_CardBG[0].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
            m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], 2);
        }
        else if (type == 2)
        {
            // Same 800000 split as InitDrawCard: below it staff, otherwise cheer.
            if (index < 800000)
            {
                m_CardBG[2].SetActive(true);
                m_CardBG[0].SetActive(false);
                m_CardBG[1].SetActive(false);
                m_CardBG[3].SetActive(false);
                staff = PlayerData.GetInstance().GetStaffByIndex(index, have);
                m_Card[2] = DrawPlayerCard.GetInstance().DrawCoachCard(staff, m_CardBG[2].transform, m_Card[2], 2);
            }
            else
            {
                m_CardBG[2].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[1].SetActive(false);
                m_CardBG[3].SetActive(true);
                cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
                m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], 2);
            }
        }
    }
   //==================진화===========진화재료 그리기==================
    
    private int SelectCheck2(int type)
    {
        // Evolution counterpart of SelectCheck: returns 2 when the card is in the matching
        // evolution array, else 0. Only types 0, 1 and 3 are checked, so type 2 and any other
        // value return 0.
        nSelect = 0;
        if (type == 0)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.evolutionBat.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.evolutionBat[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.evolutionBat[i].serial_idx == bat.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }
        else if (type == 1)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.evolutionPit.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.evolutionPit[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.evolutionPit[i].serial_idx == pit.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }
        else if (type == 3)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.evolutionCheer.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.evolutionCheer[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.evolutionCheer[i].serial_idx == cheer.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }
        return nSelect;
    }
    // 재료 선택
    public void InitDrawCard2(int type, int nameIndex, int index, int select, HavePlayerInfo have, GameObject target)
    {
        // Initialize a button message for card selection
        m_nNameIndex = nameIndex;
        GetComponent<UIButtonMessage>().target = target;

        if (type == 0)
        {
            m_CardBG[0].SetActive(true);
            m_CardBG[1].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
            m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], SelectCheck2(0));
        }
        else if (type == 1)
        {
            m_CardBG[1].SetActive(true);
            m_CardBG[0].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
            m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], SelectCheck2(1));
        }
        else if (type == 2)
        {
            // Only cheer cards are drawn for type 2 here. 800001 draws into slot 3, while 800000
            // or any lower index leaves the backgrounds and card objects untouched.
            if (index > 800000)
            {
               
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(false);
                m_CardBG[3].SetActive(true);
                cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
                // Passes 3, not the type 2 the caller gave, because SelectCheck2 checks cheer
                // cards under 3.
                m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], SelectCheck2(3));
            }
        }
    }
    /// <summary>
    /// Redraws without touching the button target, using the same type-2 rule as InitDrawCard2. The
    /// flag is recomputed from the evolution arrays.
    /// </summary>
    public void UpdateDrawCard2(int type, int nameIndex, int index, int select, HavePlayerInfo have, GameObject target)
    {
        m_nNameIndex = nameIndex;

        if (type == 0)
        {
            m_CardBG[0].SetActive(true);
            m_CardBG[1].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
            m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], SelectCheck2(0));
        }
        else if (type == 1)
        {
            m_CardBG[1].SetActive(true);
            m_CardBG[0].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
            m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], SelectCheck2(1));
        }
        else if (type == 2)
        {
            if (index > 800000)
            {
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(false);
                m_CardBG[3].SetActive(true);
                cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
                m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], SelectCheck2(3));
            }
        }
    }
    // 선택된 카드 커버 만들기
    public void UpdateDrawCardCover2(int type, int index, HavePlayerInfo have)
    {
        // Forced-selected draw for the evolution family. A type-2 index of 800000 or below draws
        // nothing.
        if (type == 0)
        {
            m_CardBG[0].SetActive(true);
            m_CardBG[1].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
            m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], 2);
        }
        else if (type == 1)
        {
            m_CardBG[1].SetActive(true);
            m_CardBG[0].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
            m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], 2);
        }
        else if (type == 2)
        {
            if (index > 800000)
            {
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(false);
                m_CardBG[3].SetActive(true);
                cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
                m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], 2);
            }
        }
    }
    //==================진화종료========================================
    // 육성 선수==호환불가 카드 선택==
    private int SelectCheck3(int type)
    {
        // Grade counterpart of SelectCheck: checks the grade arrays for types 0, 1 and 3 only. A
        // staff card (type 2) has no branch, so its flag is always 0.
        nSelect = 0;
        if (type == 0)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.gradeBat.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.gradeBat[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.gradeBat[i].serial_idx == bat.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }
        else if (type == 1)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.gradePit.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.gradePit[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.gradePit[i].serial_idx == pit.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }
        else if (type == 3)
        {
            for (i = 0; i < Card_Utill.GetInstance().m_stEnchantData.gradeCheer.Length; i++)
            {
                if (Card_Utill.GetInstance().m_stEnchantData.gradeCheer[i] != null &&
                    Card_Utill.GetInstance().m_stEnchantData.gradeCheer[i].serial_idx == cheer.serial_idx)
                {
                    nSelect = 2;
                    break;
                }
            }
        }

        return nSelect;
    }
    // 재료 선택
    public void InitDrawCard3(int type, int nameIndex, int index, int select, HavePlayerInfo have, GameObject target)
    {
        // Initialize a button message for card selection
        m_nNameIndex = nameIndex;
        GetComponent<UIButtonMessage>().target = target;

        if (type == 0)
        {
            m_CardBG[0].SetActive(true);
            m_CardBG[1].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
            m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], SelectCheck3(0));
        }
        else if (type == 1)
        {
            m_CardBG[1].SetActive(true);
            m_CardBG[0].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
            m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], SelectCheck3(1));
        }
        else if (type == 2)
        {
            // Here 800000 itself already counts as cheer (>=). Lower indexes draw a staff card,
            // whereas the evolution methods draw none.
            if (index >= 800000)
            {
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(false);
                m_CardBG[3].SetActive(true);
                cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
                m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], SelectCheck3(3));
            }
            else
            {
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(true);
                m_CardBG[3].SetActive(false);
                staff = PlayerData.GetInstance().GetStaffByIndex(index, have);
                // SelectCheck3(2) has no staff branch, so staff cards drawn here are always passed
                // 0 and never appear selected by the check.
                m_Card[2] = DrawPlayerCard.GetInstance().DrawCoachCard(staff, m_CardBG[2].transform, m_Card[2], SelectCheck3(2));      
            }
        }
    }
    /// <summary>
    /// Redraw for the grade family without touching the target, with the same 800000 split and
    /// flags as InitDrawCard3.
    /// </summary>
    public void UpdateDrawCard3(int type, int nameIndex, int index, int select, HavePlayerInfo have, GameObject target)
    {
        m_nNameIndex = nameIndex;

        if (type == 0)
        {
            m_CardBG[0].SetActive(true);
            m_CardBG[1].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
            m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], SelectCheck3(0));
        }
        else if (type == 1)
        {
            m_CardBG[1].SetActive(true);
            m_CardBG[0].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
            m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], SelectCheck3(1));
        }
        else if (type == 2)
        {
            if (index >= 800000)
            {
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(false);
                m_CardBG[3].SetActive(true);
                cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
                m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], SelectCheck3(3));
            }
            else
            {
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(true);
                m_CardBG[3].SetActive(false);
                staff = PlayerData.GetInstance().GetStaffByIndex(index, have);
                m_Card[2] = DrawPlayerCard.GetInstance().DrawCoachCard(staff, m_CardBG[2].transform, m_Card[2], SelectCheck3(2)); 
            }
        }
    }
    // 선택된 카드 커버 만들기
    public void UpdateDrawCardCover3(int type, int index, HavePlayerInfo have)
    {
        // Forced-selected draw for the grade family. Unlike the evolution cover, it also draws
        // staff cards, for indexes below 800000.
        if (type == 0)
        {
            m_CardBG[0].SetActive(true);
            m_CardBG[1].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            bat = PlayerData.GetInstance().GetBatterByIndex(index, have);
            m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(bat, m_CardBG[0].transform, m_Card[0], 2);
        }
        else if (type == 1)
        {
            m_CardBG[1].SetActive(true);
            m_CardBG[0].SetActive(false);
            m_CardBG[2].SetActive(false);
            m_CardBG[3].SetActive(false);
            pit = PlayerData.GetInstance().GetPitcherByIndex(index, have);
            m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pit, m_CardBG[1].transform, m_Card[1], 2);
        }
        else if (type == 2)
        {
            if (index >= 800000)
            {
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(false);
                m_CardBG[3].SetActive(true);
                cheer = PlayerData.GetInstance().GetCheerByIndex(index, have);
                m_Card[3] = DrawPlayerCard.GetInstance().DrawCheerCard(cheer, m_CardBG[3].transform, m_Card[3], 2);
            }
            else
            {
                m_CardBG[1].SetActive(false);
                m_CardBG[0].SetActive(false);
                m_CardBG[2].SetActive(true);
                m_CardBG[3].SetActive(false);
                staff = PlayerData.GetInstance().GetStaffByIndex(index, have);
                m_Card[2] = DrawPlayerCard.GetInstance().DrawCoachCard(staff, m_CardBG[2].transform, m_Card[2], 2);
            }
        }
    }
//==================육성종료========================================

    public void DrawEmptyCard()
    {
        // Only turns the empty overlay on. The backgrounds and any previously drawn card are not
        // switched off here.
        m_EmptyCard.SetActive(true);
    }
	//CardSelect에서 선택된 카드확인하기 위해 원본 카드인덱스를 리턴
	public int Get_Index()
	{
		// Gives the nameIndex from the last Init or Update call, not the index used for the
		// PlayerData lookup.
		return m_nNameIndex;
	}
	//9월 마스터업 시리얼넘버 추가로 생기는 인덱스 에러에 대한 대응
	public long Get_serial(int type)
	{
		// Starts at 0, which is what a caller gets when the field for the requested kind was never
		// filled.
		long serial = 0;
		// Type is the card kind, not the draw type. A cheer card drawn with type 2 must be queried
		// with 3 (or any value above 2), since 2 reads the staff field.
		switch(type)
		{
		case 0:
			// Reads the field even if the cell now shows another kind, since the fields are never
			// cleared.
			if(bat != null)
			serial = bat.serial_idx;
			break;
		case 1:

			if(pit != null)
			serial = pit.serial_idx;
			break;
		case 2:

			if(staff != null)
			serial = staff.serial_idx;
			break;
		// Any type other than 0 to 2 reads the cheer field, matching the fallback in SelectCheck.
		default:

			if(cheer != null)
			serial = cheer.serial_idx;
			break;
		}
		return serial;
	}
}
