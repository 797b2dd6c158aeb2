/*
 * Fills its own transform with instantiated UI entries, one per data element, and hands each entry
 * its element to display.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class Container : MonoBehaviour
    {
        public int Size = 8;

        /// <summary>
        /// Index is passed by reference and shared across calls, so several containers fill in
        /// sequence. With Size 8 and 20 levels, three containers receive 8, 8 and 4 entries, index
        /// ends at 20, and any later container gets none. Every toggle joins the same group, so
        /// only one level can be selected.
        /// </summary>
        public void FillContainer(ref SniperCity.Level[] levels, ref GameObject level, ref int index, ref ToggleGroup group)
        {
            for (int i = 0; i < Size; i++)
            {
                if (index >= levels.Length)
                {
                    break;
                }

                GameObject g = Instantiate(level);
                // SetParent keeps world position by default, so scale and local position are reset
                // afterwards to place the entry at the container's origin.
                g.transform.SetParent(transform);
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;
                g.GetComponent<Level>().Toggle.group = group;
                g.GetComponent<Level>().Initialize(ref index, ref levels[index]);

                index++;
            }
        }

        public void FillContainer(ref SniperCity.Item[] items, ref GameObject item, ref int index)
        {
            for (int i = 0; i < Size; i++)
            {
                if (index >= items.Length)
                {
                    break;
                }

                GameObject g = Instantiate(item);
                g.transform.SetParent(transform);
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;
                g.GetComponent<Item>().Initialize(ref items[index]);

                index++;
            }
        }

        /// <summary>
        /// Unlike the paged overload, this ignores Size and index and adds one WeaponItem entry for
        /// every element.
        /// </summary>
        public void FillContainer(ref SniperCity.Item[] items, ref GameObject item)
        {
            for (int i = 0; i < items.Length; i++)
            {
                GameObject g = Instantiate(item);
                g.transform.SetParent(transform);
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;
                g.GetComponent<WeaponItem>().Initialize(ref items[i]);
            }
        }
    }
}
