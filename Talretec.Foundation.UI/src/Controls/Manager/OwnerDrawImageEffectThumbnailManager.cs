using System.Collections.Generic;

namespace Talretec.Controls.Manager
{
	/// <summary>
	/// <para>효과 썸네일 관리자입니다.</para>
	/// <para>Image 객체를 가지고 있기 때문에 Dispose를 수행해두어야 합니다.</para>
	/// </summary>
	public sealed class OwnerDrawImageEffectThumbnailManager : System.IDisposable
	{
		/// <summary>
		/// Nested map: uniqueId → actionId → index → Image. Images added here are disposed by this
		/// class on eviction, RemoveAll and Dispose.
		/// </summary>
		private Dictionary<string, Dictionary<int, Dictionary<int, Image>>> map = new Dictionary<string, Dictionary<int, Dictionary<int, Image>>>();
		private const int MaxUniqueId = 100;
		private bool disposed = false;

		/// <summary>
		/// 생성자입니다.
		/// </summary>
		public OwnerDrawImageEffectThumbnailManager()
		{

		}

		/// <summary>
		/// <para>리소스 정리를 수행합니다.</para>
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// <para>리소스 정리를 수행합니다.</para>
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				RemoveAll();

				map = null;
			}

			disposed = true;
		}

		/// <summary>
		/// <para>지정 인덱스에 해당하는 효과 썸네일을 추가합니다.</para>
		/// <para>효과 썸네일이 어디에 사용되는지 관계없이 고유한 문자열을 uniqueId로 지정하면 됩니다.</para>
		/// <para>uniqueId가 null이거나 empty일 경우 정상적으로 수행되지 않습니다.</para>
		/// <para>효과 썸네일이 어느 효과에 속하는지 actionId로 지정합니다.</para>
		/// </summary>
		public void AddImageEffectThumbnail(string uniqueId, int actionId, int index, Image image)
		{
			// After Dispose the map is null. Adding or querying then starts a new empty map.
			if (null == map)
			{
				map = new Dictionary<string, Dictionary<int, Dictionary<int, Image>>>();
			}

			if (string.IsNullOrEmpty(uniqueId))
			{
				return;
			}

			if (!map.ContainsKey(uniqueId))
			{
				map.Add(uniqueId, new Dictionary<int, Dictionary<int, Image>>());
			}

			if (null == map[uniqueId])
			{
				return;
			}

			if (!map[uniqueId].ContainsKey(actionId))
			{
				map[uniqueId].Add(actionId, new Dictionary<int, Image>());
			}

			if (null == map[uniqueId][actionId])
			{
				return;
			}

			// An existing index is never replaced. The passed image is not stored in that case,
			// and the caller keeps ownership of it.
			if (!map[uniqueId][actionId].ContainsKey(index))
			{
				map[uniqueId][actionId].Add(index, image);
			}

			// Once more than 100 ids are held, the images of one other id are disposed. That id is
			// whichever one enumeration yields first, and Dictionary guarantees no order.
			if (MaxUniqueId < map.Count)
			{
				foreach (string uniqueIdInMap in map.Keys)
				{
					if (!string.IsNullOrEmpty(uniqueIdInMap) &&
						!uniqueIdInMap.Equals(uniqueId))
					{
						RemoveImageEffectThumbnail(uniqueIdInMap);
						map.Remove(uniqueIdInMap);
						break;
					}
				}
			}
		}

		/// <summary>
		/// <para>uniqueId와 actionId에 해당하는 효과의 모든 썸네일을 조회해서 Dictionary<int, Image>로 반환합니다.</para>
		/// <para>Dictionary<int, Image>는 효과 썸네일 순서(0부터 시작)를 키로, Image 객체를 값으로 가진 Dictionary입니다.</para>
		/// <para>uniqueId가 null이거나 empty일 경우 null을 반환합니다.</para>
		/// <para>actionId에 해당하는 썸네일이 존재하지 않을 경우 null을 반환합니다.</para>
		/// </summary>
		public Dictionary<int, Image> GetImageEffectThumbnailSet(string uniqueId, int actionId)
		{
			if (null == map)
			{
				map = new Dictionary<string, Dictionary<int, Dictionary<int, Image>>>();
			}

			if (string.IsNullOrEmpty(uniqueId))
			{
				return null;
			}

			if (!map.ContainsKey(uniqueId))
			{
				return null;
			}

			Dictionary<int, Dictionary<int, Image>> actionIdImageDic = map[uniqueId];
			if (null == actionIdImageDic)
			{
				return null;
			}

			if (!actionIdImageDic.ContainsKey(actionId))
			{
				return null;
			}

			// Returns the live inner dictionary. Its images are disposed when the owning id is
			// evicted or removed.
			return actionIdImageDic[actionId];
		}

		/// <summary>
		/// <para>모든 효과 썸네일을 삭제합니다.</para>
		/// </summary>
		public void RemoveAll()
		{
			if (null != map)
			{
				// Inner removal only clears nested dictionaries and never changes map's keys, so
				// this enumeration stays valid until Clear.
				foreach (string uniqueId in map.Keys)
				{
					RemoveImageEffectThumbnail(uniqueId);
				}

				map.Clear();
			}
		}

		/// <summary>
		/// <para>uniqueId에 해당하는 효과 썸네일을 삭제합니다.</para>
		/// <para>uniqueId가 null이거나 empty일 경우 정상적으로 수행되지 않습니다.</para>
		/// </summary>
		private void RemoveImageEffectThumbnail(string uniqueId)
		{
			if (null == map)
			{
				return;
			}

			if (string.IsNullOrEmpty(uniqueId))
			{
				return;
			}

			if (!map.ContainsKey(uniqueId))
			{
				return;
			}

			if (null != map[uniqueId])
			{
				foreach (int actionId in map[uniqueId].Keys)
				{
					RemoveImageEffectThumbnail(uniqueId, actionId);
				}

				map[uniqueId].Clear();
			}
		}

		/// <summary>
		/// <para>uniqueId와 actionId에 해당하는 효과 썸네일을 삭제합니다.</para>
		/// <para>uniqueId가 null이거나 empty일 경우 정상적으로 수행되지 않습니다.</para>
		/// <para>actionId에 해당하는 썸네일이 존재하지 않을 경우 정상적으로 수행되지 않습니다.</para>
		/// </summary>
		private void RemoveImageEffectThumbnail(string uniqueId, int actionId)
		{
			if (null == map)
			{
				return;
			}

			if (string.IsNullOrEmpty(uniqueId))
			{
				return;
			}

			if (!map.ContainsKey(uniqueId))
			{
				return;
			}

			if (null == map[uniqueId])
			{
				return;
			}

			if (!map[uniqueId].ContainsKey(actionId))
			{
				return;
			}

			if (null != map[uniqueId][actionId])
			{
				// The images are disposed inside the loop and the dictionary is cleared after it,
				// because clearing during foreach would throw.
				foreach (int index in map[uniqueId][actionId].Keys)
				{
					RemoveImageEffectThumbnail(uniqueId, actionId, index);
				}

				map[uniqueId][actionId].Clear();
			}
		}

		/// <summary>
		/// <para>uniqueId와 actionId 및 index에 해당하는 효과 썸네일을 삭제합니다.</para>
		/// <para>uniqueId가 null이거나 empty일 경우 정상적으로 수행되지 않습니다.</para>
		/// <para>actionId에 해당하는 썸네일이 존재하지 않을 경우 정상적으로 수행되지 않습니다.</para>
		/// <para>index에 해당하는 썸네일이 존재하지 않을 경우 정상적으로 수행되지 않습니다.</para>
		/// </summary>
		private void RemoveImageEffectThumbnail(string uniqueId, int actionId, int index)
		{
			if (null == map)
			{
				return;
			}

			if (string.IsNullOrEmpty(uniqueId))
			{
				return;
			}

			if (!map.ContainsKey(uniqueId))
			{
				return;
			}

			if (null == map[uniqueId])
			{
				return;
			}

			if (!map[uniqueId].ContainsKey(actionId))
			{
				return;
			}

			if (null == map[uniqueId][actionId])
			{
				return;
			}

			if (!map[uniqueId][actionId].ContainsKey(index))
			{
				return;
			}

			// The image is disposed but its entry stays. The caller clears the dictionary after
			// enumerating.
			if (null != map[uniqueId][actionId][index])
			{
				map[uniqueId][actionId][index].Dispose();
			}
		}
	}
}
