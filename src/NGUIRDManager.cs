/*
 * Builds the research tree screen from Language.instance.researches at Start, and the Start steps
 * must run in order. getDepartment groups research indices by tree ID. sortCategorys creates a tab
 * and a container per department under one of four groups chosen by the ID's first character.
 * getResearchForDepartment puts root research in column 0 and marks the rest unplaced.
 * alignResearchInTree places the rest to the right of their same-tree inputs, and
 * setResearchPosition instantiates each research at its grid cell. researchArrayC objects are
 * shared between each department's researchObj list and the flat researchArray, so layout changes
 * made through either list show in both.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIRDManager : MonoBehaviour {

    [System.Serializable]
    public class partsDepartmentC
    {
        public string departmentName;
        public string ID;
        public GameObject departmentObj;
        public List<researchArrayC> researchObj = new List<researchArrayC>();
    }

    [System.Serializable]
    public class researchArrayC
    {
        public int id;
        public int row;
        public int column;
    }

    /// <summary>
    /// Values are tree IDs with dots removed, parsed as integers. The leading digit matches the
    /// first ID character that sortCategorys groups by, except that IDs starting with 0 lose the
    /// zero: "0.3" parses to 3, ELECTRIC_PROPULSION.
    /// </summary>
    public enum tree {
        ROCKET_PROPULSION = 0,
        JET_PROPULSION = 1,
        LASER_PROPULSION = 2,
        ELECTRIC_PROPULSION = 3,
        NUCLEAR_PROPULSION = 4,
        SOLAR_PROPULSION = 5,
        ELECTROMAGNETIC_PROPULSION = 6,
        SPACE_SUITS = 10,
        SPACEPLANES = 11,
        CAPSULES = 12,
        VTVL_VEHICLES = 13,
        ROCKETS = 14,
        SATELLITES = 15,
        SPACE_STATIONS = 16,
        LANDERS = 17,
        IMPACTORS = 18,
        ROVERS = 19,
        SPACESHIPS = 110,
        PLANETARY_BASES = 111,
        STRATOSPHERIC_PLATFORMS = 112,
        LIFE_SUPPORTSYSTEMS = 20,
        COMMUNICATION_SYSTEMS = 21,
        OPTICAL_SYSTEMS = 22,
        RADAR_SYSTEMS = 23,
        THERMAL_PROTECTION_SYSTEMS = 24,
        AWIONIC_SYSTEMS = 25,
        POWER_SUPPLY_SYSTEMS = 26,
        THRUSTER_SYSTEMS = 27,
        REMOTE_MANIPULATION_SYSTEMS = 28,
        DOCKING_SYSTEMS = 29,
        LANDING_SYSTEMS = 210,
        SPACE_TOOLS = 211,
        MATERIALS = 30,
        PSYCHOLOGY = 31,
        BIOLOGY = 32,
        AERONAUTICS = 33,
    }



    #region UI Objects

    [SerializeField]
    private List<partsDepartmentC> m_departments = new List<partsDepartmentC>();

    /// <summary>
    /// Flat list of every researchArrayC, filled by getResearchForDepartment and searched by id
    /// during alignment.
    /// </summary>
    [SerializeField]
    private List<researchArrayC> researchArray = new List<researchArrayC>();

    [SerializeField] private GameObject m_categoryPrefab;
    /// <summary>
    /// Index 0–3 matches the first character of a department ID. Tabs go under m_groups, and
    /// containers go under the same index of m_researchGroups.
    /// </summary>
    [SerializeField]
    private GameObject[] m_groups = new GameObject[4];
    [SerializeField]
    private GameObject[] m_researchGroups = new GameObject[4];
    [SerializeField]
    private GameObject m_researchCategory;

    [SerializeField]
    private GameObject m_researchObject;
    
    #endregion
    
    private bool m_added;


    public static NGUIRDManager instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {

        getDepartment();
        sortCategorys();
        getResearchForDepartment();
        alignResearchInTree();
        setResearchPosition();
    }

    /// <summary>
    /// Find department by his name they found根据他们的名字找到部门
    /// </summary>
    private void getDepartment()
    {
        // Each research index k is added to every department whose ID equals its tree. If none
        // matches, a new department is created with that research as its first entry, so later
        // research of the same tree joins it. The name comes from the tree enum: "1.10" becomes
        // 110, SPACESHIPS. A number with no enum member gives its digits as the name, and a
        // non-numeric ID makes int.Parse throw.
        for (int k = 0 ; k < Language.instance.researches.Count ; k++)
        {
            m_added = false;
            Language.researchC tempResearch = Language.instance.researches[k];
            foreach (partsDepartmentC item in m_departments)
            {
                if (item.ID == tempResearch.tree)
                {
                    researchArrayC tempResearchObj = new researchArrayC();
                    tempResearchObj.id = k;
                    item.researchObj.Add(tempResearchObj);
                    m_added = true;
                }

            }
            if (!m_added)
            {
                partsDepartmentC newDepartment = new partsDepartmentC();
                researchArrayC tempResearchObj = new researchArrayC();
                tempResearchObj.id = k;
                newDepartment.ID = tempResearch.tree;
                newDepartment.departmentName = ((tree)int.Parse(tempResearch.tree.Replace(".", string.Empty))).ToString();
                newDepartment.researchObj.Add(tempResearchObj);
                m_departments.Add(newDepartment);
            }
        }
  
    }

    /// <summary>
    /// Sort all departmens in categories 按类别排序所有部门
    /// </summary>
    private void sortCategorys()
    {
        // i counts only departments that get a tab, so it equals their index in m_departments
        // while every ID starts with 0–3; onTabsClick indexes m_departments directly. A department
        // with any other first character gets no tab and no departmentObj. Remove(1) keeps only
        // the first character and throws on an empty ID.
        int i = 0;
        foreach (partsDepartmentC item in m_departments)
        {
            if (item.ID.Remove(1) == "0")
            {
                GameObject newCategori = NGUITools.AddChild(m_groups[0], m_categoryPrefab);
                newCategori.name = item.departmentName;
                newCategori.GetComponent<UIShowResearch>().setI(i);
                item.departmentObj = NGUITools.AddChild(m_researchGroups[0], m_researchCategory);
                item.departmentObj.name = item.departmentName;
                i++;
            }
            else if (item.ID.Remove(1) == "1")
            {
                GameObject newCategori = NGUITools.AddChild(m_groups[1], m_categoryPrefab);
                newCategori.name = item.departmentName;
                newCategori.GetComponent<UIShowResearch>().setI(i);
                item.departmentObj = NGUITools.AddChild(m_researchGroups[1], m_researchCategory);
                item.departmentObj.name = item.departmentName;
                i++;
            }
            else if (item.ID.Remove(1) == "2")
            {
                GameObject newCategori = NGUITools.AddChild(m_groups[2], m_categoryPrefab);
                newCategori.name = item.departmentName;
                newCategori.GetComponent<UIShowResearch>().setI(i);
                item.departmentObj = NGUITools.AddChild(m_researchGroups[2], m_researchCategory);
                item.departmentObj.name = item.departmentName;
                i++;
            }
            else if (item.ID.Remove(1) == "3")
            {
                GameObject newCategori = NGUITools.AddChild(m_groups[3], m_categoryPrefab);
                newCategori.name = item.departmentName;
                newCategori.GetComponent<UIShowResearch>().setI(i);
                item.departmentObj = NGUITools.AddChild(m_researchGroups[3], m_researchCategory);
                item.departmentObj.name = item.departmentName;
                i++;
            }

        }

    }

    /// <summary>
    /// Get all research in list  获取清单中的所有研究
    /// </summary>
    private void getResearchForDepartment()
    {

        // Research with no inputs, or whose inputs all belong to other trees, is a root: it gets
        // column 0 and the next row in its department, with rows restarting at 0 per department.
        // Research with at least one same-tree input gets -1/-1 and is placed later by
        // alignResearchInTree.
        for (int k = 0; k < m_departments.Count; k++)
        {
            int row = 0;
            foreach (researchArrayC item in m_departments[k].researchObj)
            {
                
                if (Language.instance.researches[item.id].input.Count == 0)
                {
                    item.column = 0;
                    item.row = row;
                    row++;
                }
                else
                {
                    bool sameDepartment = false;
                    foreach (int itemInput in Language.instance.researches[item.id].input)
                    {
                        if (Language.instance.researches[itemInput].tree == Language.instance.researches[item.id].tree)
                            sameDepartment = true;
                    }
                    if (sameDepartment)
                    {
                        item.column = -1;
                        item.row = -1;
                    }
                    else
                    {
                        item.column = 0;
                        item.row = row;
                        row++;
                    }
                }
                researchArray.Add(item);
            }
            
        }
    }
    /// <summary>
    /// Align all reserches in Tree 次序所有预定在树上
    /// </summary>
    private void alignResearchInTree()
    {
        // Six passes, one per source column 0–5. For each research in that column, every
        // still-unplaced same-tree output moves to the next column. The row counter restarts per
        // department in each pass, not per parent: two column-0 roots with one child each put the
        // children at rows 0 and 1 of column 1. Research more than six steps from a root stays at
        // -1.
        int column = 0;
        for (int i = 0; i < 6; i++)
        {
            for (int k = 0; k < m_departments.Count; k++)
            {
                int row = 0;
                foreach (researchArrayC item in m_departments[k].researchObj)
                {
                    if (item.column == column)
                    {
                        for (int k2 = 0; k2 < Language.instance.researches[item.id].output.Count; k2++)
                        {
                            if (Language.instance.researches[Language.instance.researches[item.id].output[k2]].tree == m_departments[k].ID)
                            {

                                foreach (researchArrayC item2 in researchArray)
                                {
                                    if (item2.id == Language.instance.researches[item.id].output[k2] && item2.column == -1)
                                    {
                                        item2.column = column + 1;
                                        item2.row = row;
                                        row++;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            column++;
        }

        // Second pass: any research at or left of a same-tree input moves to one column right of
        // that input. Same-tree research below it in its old column shifts up a row, compared
        // against its old row since the row is reassigned only afterwards. It then takes the
        // lowest row 0–7 not used by other same-tree research in the new column; if all eight are
        // taken, its row is unchanged.
        foreach (researchArrayC item3 in researchArray)
        {
            foreach (int input2 in Language.instance.researches[item3.id].input)
            {
                if (Language.instance.researches[input2].tree == Language.instance.researches[item3.id].tree)
                {
                    foreach (researchArrayC item4 in researchArray)
                    {
                        if (item4.id == input2 && item3.column <= item4.column)
                        {
                            int shrink = item3.column;
                            item3.column = item4.column + 1;

                            foreach (researchArrayC item5 in researchArray)
                            {
                                if (shrink == item5.column)
                                {
                                    if (item5.row > item3.row)
                                    {
                                        if(Language.instance.researches[item5.id].tree == Language.instance.researches[item3.id].tree)
                                        item5.row--;
                                    }
                                }
                            }
                            bool[] rowTaken = new bool[8];
                            foreach (researchArrayC item6 in researchArray)
                            {
                                if (item3.id != item6.id && item3.column == item6.column)
                                {
                                    if (Language.instance.researches[item6.id].tree == Language.instance.researches[item3.id].tree)
                                    {
                                        for (int k = 0; k < 8; k++)
                                        {
                                            if (item6.row == k)
                                            {
                                                rowTaken[k] = true;
                                            }
                                        }
                                    }
                                }
                                
                            }
                            for (int k = 0; k < rowTaken.Length; k++)
                            {
                                if (!rowTaken[k])
                                {
                                    item3.row = k;
                                    break;
                                }
                            }
                            
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each cell is 282 units wide and 90 tall, growing right and down: column 2, row 1 gives (564,
    /// -90, 0). The first child of the research prefab must carry a UILabel, and each object is
    /// named after its research index.
    /// </summary>
    private void setResearchPosition()
    {
        for (int i = 0; i < m_departments.Count; i++)
        {
            foreach (researchArrayC item in m_departments[i].researchObj)
            {
                GameObject newResearch = NGUITools.AddChild(m_departments[i].departmentObj, m_researchObject);
                newResearch.transform.localPosition = new Vector3(item.column * 282, -item.row * 90, 0);
                newResearch.transform.GetChild(0).GetComponent<UILabel>().text = Language.getText(Language.instance.researches[item.id].name);
                newResearch.name = item.id.ToString();
                NGUITools.SetActive(newResearch, true);
            }
        }
    }

    private void setLines()
    {

    }

    /// <summary>
    /// Shows only the department at the given index and hides the rest, so the index must be within
    /// m_departments. It then resets the scroll view on the parent of m_researchGroups[0].
    /// </summary>
    public void onTabsClick(int department)
    {
        NGUITools.SetActive(m_departments[department].departmentObj, true);
		for (int k = 0; k < m_departments.Count; k++) {
			if(department == k )
			NGUITools.SetActive(m_departments[k].departmentObj, true);
			else
			NGUITools.SetActive(m_departments[k].departmentObj, false);
					}
        m_researchGroups[0].transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
