/*
 * Lets the user maintain two bibliography lists kept in the shared parameter set Set: the local
 * list under ParamID.BibList, shown in LocalList, and the document list under
 * ParamID.DocBibMarkList, shown in DocList. Entries are not removed from these arrays here. Each
 * change is recorded by writing ChangeValue insert, edit or remove into the entry's ValueChange
 * item, and ListSetting hides entries flagged remove whenever it rebuilds a list. Each row is a
 * display string built by complexItem, with the tag name wrapped in tagStart and tagEnd, and
 * FindItem and Delete_Commanding parse that tag back out to find the matching set. List_Update
 * drives button states and the preview, and the copy, add, edit, delete and open handlers change
 * Set and then rebuild the affected list through ListSetting.
 */
using System;
using AlbeNia;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using BrineVo;
using BriraTor;
using Talretec.Office.Dlg;
using HwpEngineWrapper;
using System.Collections.Generic;

namespace Hwp.Dlg
{
	/// <summary>
	/// Builds on ParameterSetDlg, whose Set holds both bibliography arrays; the handlers below read
	/// and change those arrays in place.
	/// </summary>
	sealed class ManageBibliographyDlg : ParameterSetDlg
	{
		/// <summary>
		/// Each row carries the display string as its text and the entry's BiGuid value as its Data
		/// tag, which SelectItem matches against.
		/// </summary>
		public List LocalList;
		public List DocList;
		public Combo Sort;
		/// <summary>
		/// Static, so the folder last used in the open dialog carries over to later instances of
		/// this dialog; it is written back whenever the open dialog closes, whether or not a file
		/// was chosen.
		/// </summary>
		public static string BibRecentLoadFolder = string.Empty;
		public static string BibRecentSaveFolder = string.Empty;
		
		/// <summary>
		/// Control characters that bracket the tag name inside each row's display string; FindItem,
		/// Delete_Commanding and GetTagNameList locate the tag by searching for these two
		/// characters.
		/// </summary>
		const char tagStart = '\x0001';
		const char tagEnd = '\x0002';
		/// <summary>
		/// Id given to each bibliography entry set this dialog creates, and passed to RemoveAll
		/// before a stored set is refilled through Merge.
		/// </summary>
		const int BibSetID = 775;
		/// <summary>
		/// Win32 MessageBox values: MB_YESNO requests a yes/no button pair, and IDYES is what comes
		/// back when the user picks yes.
		/// </summary>
		const int MB_YESNO = 4;
		const int IDYES = 6;
		/// <summary>
		/// Joiner between fields; the concatenation code checks whether a string already ends with
		/// it so that no double separator is written.
		/// </summary>
		string separate = ", ";
		char[] letter = new char[] {'1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p', 'q', 'r', 's', 'x', 'y', 'z'};

		RichEdit PreviewBibItem;
		/// <summary>
		/// Kept in each entry's ValueChange item; ListSetting and SearchUniqueItem skip entries
		/// holding remove.
		/// </summary>
		private enum ChangeValue { insert=1, edit=2, remove=3 }
		/// <summary>
		/// Values match the Sort combo indexes; complexItem puts the named field first in each row,
		/// so the plain string sort in ListSetting orders rows by that field.
		/// </summary>
		private enum SortCombo { titleAscend=0, authorAscend=1, yearAscend=2, tagAscend=3 }
		
		public ManageBibliographyDlg(Engine engine) : base(engine, "hwp_manage_bibliography_dlg.xml")
		{ }

		/// <summary>
		/// Wires the control handlers, disables the buttons that need a selection, loads both
		/// lists, then selects the first local row, or the first document row when the local list
		/// is empty, so that the preview and button states start out consistent.
		/// </summary>
		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			LocalList = Find("IDC_BIB_LIST_LOCAL", true) as List;
			LocalList.Commanding += new System.EventHandler(Local_Commanding);
			DocList = Find("IDC_BIB_LIST_DOC", true) as List;
			DocList.Commanding += new System.EventHandler(Document_Commanding);
			Sort = Find("IDC_BIB_SORT", true) as Combo;
			Sort.Commanding += new System.EventHandler(Sort_Commanding);
			// Must be set before the ListSetting calls below, because complexItem reads
			// Sort.SelectedIndex to order the fields of every row.
			Sort.SelectedIndex = (int)SortCombo.titleAscend;
			
			Button upButton = Find("IDC_BIB_UP", true) as Button;
			// The up and down buttons share one handler; Copy_Commanding picks the direction from
			// which list holds the selection, not from the button that was pressed.
			upButton.Commanding += new System.EventHandler(Copy_Commanding);
			upButton.IsEnabled = false;
			Button downButton = Find("IDC_BIB_DOWN", true) as Button;
			downButton.Commanding += new System.EventHandler(Copy_Commanding);
			downButton.IsEnabled = false;
			(Find("IDC_BIB_ADD", true) as Button).Commanding += new System.EventHandler(Add_Commanding);
			Button edit = Find("IDC_BIB_EDIT", true) as Button;
			edit.Commanding += new System.EventHandler(Edit_Commanding);
			edit.IsEnabled = false;
			Button remove =	Find("IDC_BIB_DELETE", true) as Button;
			remove.Commanding += new System.EventHandler(Delete_Commanding);
			remove.IsEnabled = false;
			PreviewBibItem = Find("IDC_BIB_PREVIEW", true) as RichEdit;
			(Find("IDC_BIB_OPEN", true) as Button).Commanding += new System.EventHandler(FileOpen);
			Button save = Find("IDC_BIB_SAVE", true) as Button;
			save.Commanding += new System.EventHandler(FileSave);
			save.IsEnabled = false;
			
			//초기화
			//참고문헌 불러오기
			ListSetting((int)ParamID.BibList);
			// Rebuilding the document list also enables Save when it has rows, even if the local
			// list is empty.
			ListSetting((int)ParamID.DocBibMarkList);
			if(LocalList.Count > 0)
			{
				LocalList.SelectedIndex = 0; //Default
				List_Update(LocalList);
			}
			else if(DocList.Count > 0)
			{
				DocList.SelectedIndex = 0;
				List_Update(DocList);
			}
		}
		
		/// <summary>
		/// Rebuilds LocalList or DocList from the matching array in Set; any choiceID other than
		/// BibList is treated as the document list. Entries that are null, flagged remove or lack a
		/// tag name are skipped. The rest become display strings, are sorted, and are added with
		/// the entry's BiGuid as the row tag.
		/// </summary>
		private void ListSetting(int choiceID)
		{//choiceID:16384=local, 16391=document
			if (choiceID == (int)ParamID.BibList)
				LocalList.Clear();
			else
				DocList.Clear();
			
			// With no array the list simply stays cleared; Save is not disabled here.
			if(!Set.ItemExist(choiceID))
				return;
			
			TalretecParameterArray array = Set.GetItemArray(choiceID);
			int count = array.GetCount();
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			
			for(int i=0 ; i<count ; i++)
			{
				TalretecParameterSet set = array.GetItemSet(i);
				string title="";
				string year="";
				string author="";
				string tag="";
				string tagNameList="";
				
				// A missing ValueChange item counts as unchanged, so entries that were never
				// edited still show.
				if(set != null && 
				   (!set.ItemExist((int)ParamID.ValueChange) || set.GetUInt((int)ParamID.ValueChange) != (int)ChangeValue.remove))
				{
					if(set.ItemExist((int)ParamID.BiTitle))
						title = set.GetString((int)ParamID.BiTitle);
					if(set.ItemExist((int)ParamID.BiPublished))
						year = set.GetString((int)ParamID.BiPublished);	
					if(set.ItemExist((int)ParamID.BiTagName))
						tag = set.GetString((int)ParamID.BiTagName);
					if(set.ItemExist((int)ParamID.BiGuid))
						tagNameList = set.GetString((int)ParamID.BiGuid);
					
					if(tag.Length > 0) //tag가 없으면 표시하지 않는다.
					{
						if(set.ItemExist((int)ParamID.BiPersons))
						{
							TalretecParameterArray persons = set.GetItemArray((int)ParamID.BiPersons);
							bool japanAndChina = false;
							// When the language item is null, equals "1042" or is a single
							// character, the last name goes before the first; otherwise the first
							// name comes first. The two parts are joined with no space between
							// them.
							if(set.ItemExist((int)ParamID.BiLanguageIdCurrent))
							{
								string languageString = set.GetString((int)ParamID.BiLanguageIdCurrent);
								if(languageString == null || languageString.Equals("1042") || languageString.Length == 1) //japanAndChina
									japanAndChina = true;
							}
							
							if(persons != null)
							{
								int personCount = persons.GetCount();
								// At most three names are taken, and j only advances on a
								// non-empty name. Example: persons [empty, B, C, D, E] give "B, C,
								// D", and the loop stops once the third name is added.
								for(int j=0, examine=0 ; examine<personCount && j<3 ; examine++)
								{
									TalretecParameterSet person = persons.GetItemSet(examine);
									if(person != null)
									{
										string n = "";
										if(japanAndChina)
										{
											if(person.ItemExist((int) ParamID.BiPnLast))
												n = n + person.GetString((int) ParamID.BiPnLast);
											if(person.ItemExist((int) ParamID.BiPnFirst))
												n = n + person.GetString((int) ParamID.BiPnFirst);
										}
										else
										{
											if(person.ItemExist((int) ParamID.BiPnFirst))
												n = n + person.GetString((int) ParamID.BiPnFirst);
											if(person.ItemExist((int) ParamID.BiPnLast))
												n = n + person.GetString((int) ParamID.BiPnLast);										
										}
										if(n.Length > 0)
										{
											// A separator is added only when author does not
											// already end with ", ", because IndexOf starting at
											// Length-2 can only find it in the last two
											// characters. Example: "Kim" becomes "Kim, " and then
											// "Kim, Lee".
											if(author.Length >= 2)
											{
												if(author.IndexOf(separate, author.Length >= 2 ? author.Length - 2 : author.Length) < 0) //이전에 ", "가 있는지?
													author = author + separate;
											}
											author = author + n;
											j++;	
										}
									}
								}
							}
						}
					 	
						//태그까지 모두 조합
						list.Add(new KeyValuePair<string, string>(complexItem(title, year, author, tag), tagNameList));
					}
				}
			}
			
			// String.CompareTo compares culture-sensitively. Because complexItem starts each row
			// with the field chosen in Sort, this orders the rows by that field; rows with equal
			// keys keep no guaranteed order.
			list.Sort(delegate(KeyValuePair<string, string> x, KeyValuePair<string, string> y)
			          {
			          	return x.Key.CompareTo(y.Key);
			          });
			
			if(choiceID == (int)ParamID.BibList)
			{
				for(int j=0 ; j<list.Count ; j++)
					LocalList.Add(new Data(list[j].Key, null, list[j].Value));
			}
			else
			{
				for(int j=0 ; j<list.Count ; j++)
					DocList.Add(new Data(list[j].Key, null, list[j].Value));
			}
			
			// Save is enabled as soon as any list has rows; disabling it is handled only in
			// Delete_Commanding.
			if(list.Count > 0)
			{
				(this.Find("IDC_BIB_SAVE", true) as Button).IsEnabled = true;
			}
		}

		/// <summary>
		/// Decides whether sourceSet may join the local list by scanning only the first
		/// maxExistItemCount entries of BibList and skipping those flagged remove. A matching
		/// non-empty BiGuid makes it a duplicate (false), while an empty or null guid counts as
		/// unique. When only the tag name collides, the set is renamed through ChangeTagName and
		/// still counts as unique.
		/// </summary>
		private bool SearchUniqueItem(TalretecParameterSet sourceSet, int maxExistItemCount)
		{//true: Unique, false: Not Unique;
			if(!Set.ItemExist((int)ParamID.BibList))
				return true;
			
			TalretecParameterArray array = Set.GetItemArray((int)ParamID.BibList);
			int count = array.GetCount();
			string tag = "";
			string tagName = "";
			bool tagNameExists = false;

			tag = sourceSet.GetString((int)ParamID.BiGuid);
			tagName = sourceSet.GetString((int)ParamID.BiTagName);
			
			if(tag == null || tag.Length == 0)
				return true;
			
			// FileOpen passes the count from before the load, so loaded items are compared only
			// with entries that already existed, not with each other.
			for(int i=0 ; i<count && i<maxExistItemCount; i++)
			{
				TalretecParameterSet set = array.GetItemSet(i);
				string findTag = "";
				string findTagName = "";
				
				if(set != null)
				{
					// Entries flagged as remove are skipped, and the scan goes on with the entries
					// after them.
					if(set.ItemExist((int)ParamID.ValueChange) && 
					   set.GetUInt((int)ParamID.ValueChange) == (int)ChangeValue.remove)
						continue;
					
					if(set.ItemExist((int)ParamID.BiTagName))
					{
						findTagName= set.GetString((int)ParamID.BiTagName);
						if(findTagName.Length > 0)
							if(tagName.CompareTo(findTagName) == 0)
								tagNameExists = true;
					}
					
					if(set.ItemExist((int)ParamID.BiGuid))
					{
						findTag = set.GetString((int)ParamID.BiGuid);
						if(findTag.Length > 0)
							if(tag.CompareTo(findTag) == 0)
								return false;
					}
				}
			}
			
			// The rename happens only after the whole scan, so a guid match later in the array
			// still returns false without changing the tag name.
			if(tagNameExists)
			{
				ChangeTagName(sourceSet);
			}
			
			return true;
		}
		
		/// <summary>
		/// Joins title, year, author and tag into one row, in an order chosen by
		/// Sort.SelectedIndex, always wrapping the tag in tagStart and tagEnd; null or empty fields
		/// are skipped along with their separator. Example under title sort with title "T", author
		/// "A", year "2001", tag "k1": "T, A, 2001, " followed by tagStart, "k1" and tagEnd.
		/// </summary>
		private string complexItem(string title, string year, string author, string tag)
		{
			string item = "";
			
			if(Sort.SelectedIndex == (int)SortCombo.yearAscend)
			{
				if(year != null && year.Length > 0)
					item = year;
				
				if(title != null && title.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + title;
				}
				
				if(author != null && author.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + author;
				}
				
				if(tag != null && tag.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + tagStart + tag + tagEnd;
				}
			}
			else if(Sort.SelectedIndex == (int)SortCombo.authorAscend)
			{
				if(author != null && author.Length > 0)
					item = author;
				
				if(year != null && year.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + year;
				}
				
				if(title != null && title.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + title;
				}
				
				if(tag != null && tag.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + tagStart + tag + tagEnd;
				}
			}
			else if(Sort.SelectedIndex == (int)SortCombo.tagAscend)
			{
				if(tag != null && tag.Length > 0)
					item = tagStart + tag + tagEnd;
				
				if(author != null && author.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + author;
				}
				
				if(year != null && year.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + year;
				}
				
				if(title != null && title.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + title;
				}
			}
			else //default
			{
				if(title != null && title.Length > 0)
					item = title;
				
				if(author != null && author.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + author;
				}
				
				if(year != null && year.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + year;
				}
				
				if(tag != null && tag.Length > 0)
				{
					if(item.Length > 0)
					{
						if(item.IndexOf(separate, item.Length >= 2 ? item.Length - 2 : item.Length) < 0) //이전에 ", "가 있는지?
							item = item + separate;
					}
					item = item + tagStart + tag + tagEnd;
				}
			}
			
			return item;
		}
		
		/// <summary>
		/// Returns every BiTagName from both arrays, including entries flagged remove, or null when
		/// neither array exists. The array is sized for all entries, so slots for entries without a
		/// tag name stay null at the end; FindName copes with these because it calls Equals on the
		/// checked string.
		/// </summary>
		private string[] CollectTagName()
		{//태그 이름들을 리스트로 만들어서 반환한다.
			if(!Set.ItemExist((int)ParamID.BibList) && !Set.ItemExist((int)ParamID.DocBibMarkList))
				return null;
			
			TalretecParameterArray local = null;
			TalretecParameterArray embeded = null;
			int localCount = 0;
			int embededCount = 0;
			
			if(Set.ItemExist((int)ParamID.BibList))
			{
				local = Set.GetItemArray((int)ParamID.BibList);
				localCount = local.GetCount();
			}
			
			if(Set.ItemExist((int)ParamID.DocBibMarkList))
			{
				embeded = Set.GetItemArray((int)ParamID.DocBibMarkList);
				embededCount = embeded.GetCount();
			}
			
			int count = 0;
			string[] strings = new string[localCount+embededCount];
			
			for(int i=0 ; i<localCount ; i++)
			{
				TalretecParameterSet set = local.GetItemSet(i);
				if(set != null && set.ItemExist((int)ParamID.BiTagName))
				{
					strings[count] = set.GetString((int)ParamID.BiTagName);
					count++;
				}
			}
			
			for(int i=0 ; i<embededCount ; i++)
			{
				TalretecParameterSet set = embeded.GetItemSet(i);
				if(set != null && set.ItemExist((int)ParamID.BiTagName))
				{
					strings[count] = set.GetString((int)ParamID.BiTagName);
					count++;
				}
			}
			
			return strings;
		}
		
		/// <summary>
		/// Exact, case-sensitive match of check against each name; null names gives false.
		/// </summary>
		private bool FindName(string[] names, string check)
		{
			if(names != null)
			{
				foreach(string c in names)
				{
					if(check.Equals(c))
						return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Makes newSet's tag name unique by appending one random character until the result
		/// appears in neither array, then writes the result back to newSet. The loop ends only
		/// through the break.
		/// </summary>
		private void ChangeTagName(TalretecParameterSet newSet)
		{//전체에 이미 유일하게 존재하는지 확인하고 유일하게 만든다.
			string tagName = "";
			
			if(newSet.ItemExist((int)ParamID.BiTagName))
				tagName = newSet.GetString((int)ParamID.BiTagName);
			
			string[] list = CollectTagName();
			
			Random rnd = new Random(); 
			int example = 0;
			while(rnd != null)
			{
				char ch = '0';
				// Random.Next(1, 35) yields 1 to 34. Values 1 to 9 become '1' to '9' (r+48), and
				// 10 to 34 become 'a' to 'y' (r+87); for example, 10 gives 97 'a' and 34 gives 121
				// 'y'.
				int r = rnd.Next(1, 35); //1부터 34
				
				if(r < 10)
					ch = (char)(r += 48); 	//아스키코드상의 숫자0 + r
				else if(r >= 10)
					ch = (char)(r += 87); 	//아스키코드상의 알파벳a + r - 10
				   
				if(!FindName(list, tagName + ch.ToString()))
				{
					newSet.SetString((int)ParamID.BiTagName, tagName + ch.ToString());
					break;
				}
				
				example++;
				// After the 5th, 15th, 25th and later failed tries, the character just tried is
				// kept in the base name, so candidates grow one character longer when the short
				// suffixes are taken. Example: base "kim" failing five times with 'c' last
				// continues with "kimc" plus one more character.
				if(example % 10 == 5)
					tagName = tagName + ch.ToString();
			}
		}
		
		/// <summary>
		/// Returns the first set in the paramID array whose BiGuid equals sourceSet's, or null when
		/// sourceSet is null or empty or the array is missing. A sourceSet without BiGuid searches
		/// for an empty guid. Sets flagged remove are returned too.
		/// </summary>
		private TalretecParameterSet FindSet(int paramID, TalretecParameterSet sourceSet)
		{
			if(sourceSet == null)
				return null;
			
			string tag = "";
			if(sourceSet.GetItemCount() > 0)
			{
				if(sourceSet.ItemExist((int)ParamID.BiGuid))
					tag = sourceSet.GetString((int)ParamID.BiGuid);
			}
			else
				return null;

			if(!Set.ItemExist(paramID))
				return null;
			
			TalretecParameterArray docList = Set.GetItemArray(paramID);
			int c = docList.GetCount();
			for(int i=0 ; i<c ; i++)
			{
				TalretecParameterSet docListSet = docList.GetItemSet(i);
				if(docListSet != null && docListSet.ItemExist((int)ParamID.BiGuid) && docListSet.GetString((int)ParamID.BiGuid).Equals(tag)) 
					return docListSet;
			}
			return null;
		}
		
		/// <summary>
		/// Returns the text between the first tagStart and the next tagEnd in a row string produced
		/// by complexItem.
		/// </summary>
		private string GetTagNameList(string from)
		{
			int start = from.IndexOf(tagStart)+1;
			int end = from.IndexOf(tagEnd, start);
			
			return from.Substring(start, end-start);
		}
		
		/// <summary>
		/// Copies the selected entry to the other list: a local selection goes to the document
		/// array, and a document selection goes to the local array. from is only checked to confirm
		/// that some list is selected; sourceSet comes from FindItem, which reads the same
		/// selection.
		/// </summary>
		private void Copy_Commanding(object sender, System.EventArgs e)
		{
			List from = null;
			TalretecParameterSet sourceSet = FindItem();
			TalretecParameterArray to = null;
			int paramID = (int)ParamID.DocBibMarkList;
			
			if(LocalList.SelectedIndex > -1)
			{
				from = DocList;
			}
			else if(DocList.SelectedIndex > -1)
			{
				from = LocalList;
				paramID = (int)ParamID.BibList;
			}
			
			if(from == null || sourceSet == null)
				return;
			
			bool changeValuePass = false;
			int oldLength = 0;
			TalretecParameterSet newSet = null;
			
			// Matching is by BiGuid rather than tag name, so copying the same entry again updates
			// the earlier copy instead of adding another.
			newSet = FindSet(paramID, sourceSet); //같은 guid를 가진 set을 찾는다.
			bool markedToDelete = false;
			
			// A set with the same guid already in the target list is overwritten with the source
			// contents and marked as edit once the user confirms; one flagged for removal is
			// overwritten without asking, which revives it.
			if(newSet != null)
			{
				if(newSet.ItemExist((int)ParamID.ValueChange) && 
				   (int)ChangeValue.remove == newSet.GetUInt((int)ParamID.ValueChange))
				{
					markedToDelete = true;
				}
				
				changeValuePass = true;
			}
			
			if(changeValuePass)
			{
				if(!markedToDelete)
				{
					// Answering no returns at once and leaves the target set as it was.
					if(Engine.Framework.WarningMessageUsingKey("IDS_SyncronizedBibliography", "IDS_APP_TITLE", MB_YESNO) == IDYES)
					{
						if(newSet == null)
							newSet = FindSet(paramID, sourceSet);
					}
					else
						return;
				}
				
				// RemoveAll followed by Merge replaces the target's contents with the source's
				// while keeping the same set object in its array; the edit flag is written after
				// Merge so it overrides any flag the source carried.
				newSet.RemoveAll(BibSetID);
				newSet.Merge(sourceSet);
				newSet.SetUInt((int)ParamID.ValueChange, 8, (int)ChangeValue.edit); //edit

				ListSetting(paramID);
				return;
			}
			else //기존에 없는 항목이었다면, 
			{
				if(markedToDelete)
				{
					newSet.SetUInt((int)ParamID.ValueChange, 8, (int)ChangeValue.edit); //edit
				}
				else //새로 저장한다.
				{
					// A missing target array is first created empty and stored in Set, so the new
					// set lands at index 0.
					if(Set.ItemExist(paramID))
					{
						to = Set.GetItemArray(paramID);
						oldLength = to.GetCount();
					}
					else
					{
						to = new TalretecParameterArray(0);
						Set.SetItemArray(paramID, to);
					}
					
					TalretecParameterSet createSet = new TalretecParameterSet(BibSetID);
					createSet.Merge(sourceSet);
					// Written after Merge so the copy is marked insert whatever flag the source
					// held.
					createSet.SetUInt((int)ParamID.ValueChange, 8, (int)ChangeValue.insert); //insert
					to.SetItemSet(oldLength, createSet);
				}
				
				// Only the target list is rebuilt; the source list keeps its rows.
				ListSetting(paramID);
			}
		}	
		
		/// <summary>
		/// Runs the add dialog on a fresh set and hands it every existing tag name through
		/// SetPreTagName. On OK the set is appended to the local array flagged insert, a merged
		/// copy that carries the same flag is appended to the document array, both lists are
		/// rebuilt, and the new row is selected by its guid.
		/// </summary>
		private void Add_Commanding(object sender, System.EventArgs e)
		{
			AddBibliographyDlg dlg = new AddBibliographyDlg(Engine);
			if(dlg == null)
				return;
			
			TalretecParameterSet set = new TalretecParameterSet(BibSetID);
			dlg.Set = set;
			dlg.InitMode(false);
			
			string[] list = CollectTagName();
			if(list != null)
				dlg.SetPreTagName(list);
			
			// Recorded before the lists are rebuilt; it decides which list SelectItem searches for
			// the new guid.
			bool isLocal = false;
			if(LocalList.SelectedIndex >=0)
				isLocal = true;
			
			if(true == dlg.ShowDialog())
			{
				TalretecParameterArray from = null;
				
				int oldLength = 0;
				if(Set.ItemExist((int)ParamID.BibList))
				{
					from = Set.GetItemArray((int)ParamID.BibList);
					oldLength = from.GetCount();
				}
				else
				{
					from = new TalretecParameterArray(0);
					Set.SetItemArray((int)ParamID.BibList, from);
				}
				
				set.SetUInt((int)ParamID.ValueChange, 8, (int)ChangeValue.insert);
				from.SetItemSet(oldLength, set);
				ListSetting((int)ParamID.BibList);
				
				TalretecParameterArray to;
				
				int oldDocLength = 0;
				if(Set.ItemExist((int)ParamID.DocBibMarkList))
				{
					to = Set.GetItemArray((int)ParamID.DocBibMarkList);
					oldDocLength = to.GetCount();
				}
				else
				{
					to = new TalretecParameterArray(0);
					Set.SetItemArray((int)ParamID.DocBibMarkList, to);
				}
				
				TalretecParameterSet docSet = new TalretecParameterSet(BibSetID);
				docSet.Merge(set); //여기에서는 추가된 항목이 중복될 수 없으므로 unique속성을 여기에서 검사하지는 않는다.
				to.SetItemSet(oldDocLength, docSet);
				ListSetting((int)ParamID.DocBibMarkList);
				
				SelectItem(isLocal, dlg.NewGuid);
				List_Update(DocList);
			}
		}
		
		/// <summary>
		/// Selects the first row in the chosen list whose tag equals selectedGuid; ListSetting puts
		/// each entry's BiGuid in the row tag. Nothing changes when no row matches.
		/// </summary>
		void SelectItem(bool isLocal, string selectedGuid)
		{
			if(LocalList == null)
				return;
			if(DocList == null)
				return;
			
			List list = null;
			if(isLocal)
				list = LocalList;
			else
				list = DocList;
			
			for(int i=0 ; i<list.Count ; i++)
			{
				ITalretecData listItem = list.GetItemAt(i);
				if(listItem != null && object.Equals(listItem.Tag, selectedGuid))
				{
					list.SelectedIndex = i;
					break;
				}
			}
			
		}
		/// <summary>
		/// Edits a copy of the selected set, so cancelling the dialog leaves the stored entry
		/// untouched. On OK the stored set is cleared and refilled from the copy, flagged edit, and
		/// its list is rebuilt. The row is then reselected by guid, since a changed field can move
		/// it within the sorted list. The copy is disposed either way.
		/// </summary>
		private void Edit_Commanding(object sender, System.EventArgs e)
		{
			AddBibliographyDlg dlg = new AddBibliographyDlg(Engine);
			if(dlg == null)
				return;
				
			TalretecParameterSet from = FindItem();
			TalretecParameterSet set = new TalretecParameterSet(BibSetID);
			if(set == null || from == null)
				return;
			
			set.Merge(from);
			dlg.Set = set;
			dlg.InitMode(true);
			
			string[] list = CollectTagName();
			if(list != null)
				dlg.SetPreTagName(list);
					
			bool isLocal = false;
			string selectedGuid = "";
			if(LocalList.SelectedIndex >=0)
			{
				isLocal = true;
				// The guid is read now because ListSetting clears and refills the rows after the
				// dialog.
				selectedGuid = LocalList.GetItemAt(LocalList.SelectedIndex).Tag.ToString();
			}
			else
			{
				selectedGuid = DocList.GetItemAt(DocList.SelectedIndex).Tag.ToString();
			}

			if(true == dlg.ShowDialog())
			{
				// The flag goes into the copy first so that Merge carries it into the stored set.
				set.SetUInt((int)ParamID.ValueChange, 8, (int)ChangeValue.edit);
				from.RemoveAll(BibSetID);
				from.Merge(set);
				
				ListSetting(isLocal ? (int)ParamID.BibList : (int)ParamID.DocBibMarkList);
				SelectItem(isLocal, selectedGuid);
				List_Update(isLocal ? LocalList : DocList);
			}
			
			if(set != null)
			{
				set.Dispose();
				set = null;
			}
		}
		
		/// <summary>
		/// Takes the selected row out of its list at once, then flags the matching set in Set as
		/// remove instead of deleting it, so later ListSetting calls keep it hidden. The same index
		/// stays selected afterwards, or the last row when the removed row was last; for example,
		/// removing index 4 of 5 rows selects index 3.
		/// </summary>
		private void Delete_Commanding(object sender, System.EventArgs e)
		{
			string item = "";
			int paramID = (int)ParamID.DocBibMarkList;
			// Read before RemoveAt shifts later rows up; the same position then points at the row
			// that followed.
			int selectedIndex = LocalList.SelectedIndex >=0 ? LocalList.SelectedIndex : DocList.SelectedIndex;
			
			if(LocalList.SelectedIndex >= 0)
			{
				// The row text must be read before the row is removed, because the tag name parsed
				// from it is what finds the set below.
				item = LocalList.SelectedItem.ToString();
				LocalList.RemoveAt(LocalList.SelectedIndex);
				paramID = (int)ParamID.BibList;
				if(LocalList.Count <= 0)
				{
					PreviewBibItem.Text = "";
					(sender as Button).IsEnabled = false;
					(this.Find("IDC_BIB_DOWN", true) as Button).IsEnabled = false;
					(this.Find("IDC_BIB_EDIT", true) as Button).IsEnabled = false;
					(this.Find("IDC_BIB_SAVE", true) as Button).IsEnabled = false;
				}
				else if(selectedIndex < LocalList.Count)
				{
					LocalList.SelectedIndex = selectedIndex;
				}
				else
				{
					LocalList.SelectedIndex = LocalList.Count-1;
				}
				List_Update(LocalList);
			}
			else if(DocList.SelectedIndex >= 0)
			{
				item = DocList.SelectedItem.ToString();
				DocList.RemoveAt(DocList.SelectedIndex);
				if(DocList.Count <= 0)
				{
					PreviewBibItem.Text = "";
					(sender as Button).IsEnabled = false;
					(this.Find("IDC_BIB_UP", true) as Button).IsEnabled = false;
					(this.Find("IDC_BIB_EDIT", true) as Button).IsEnabled = false;
					
					// Save stays enabled while the local list still has rows.
					if(LocalList.Count <= 0)
						(this.Find("IDC_BIB_SAVE", true) as Button).IsEnabled = false;
				}
				else if(selectedIndex < DocList.Count)
				{
					DocList.SelectedIndex = selectedIndex;
				}
				else
				{
					DocList.SelectedIndex = DocList.Count-1;
				}
				List_Update(DocList);
			}
			
			// With no selection, item stays empty and nothing is flagged.
			if(!Set.ItemExist(paramID))
				return;
			
			if(item.Length > 0)
			{
				int start = item.IndexOf(tagStart)+1;
				int end = item.IndexOf(tagEnd, start);
				
				string tag = item.Substring(start, end-start);
				
				TalretecParameterArray remove = Set.GetItemArray(paramID);
				int c = remove.GetCount();
				// Only the first set with that tag name is flagged, matched by BiTagName rather
				// than guid.
				for(int i=0 ; i<c ; i++) //set 삭제
				{
					TalretecParameterSet set = remove.GetItemSet(i);
					if(set != null && set.ItemExist((int)ParamID.BiTagName) && tag.Equals(set.GetString((int)ParamID.BiTagName)))
					{
						set.SetUInt((int)ParamID.ValueChange, 8, (int)ChangeValue.remove); //remove
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Loads entries through HwpBibliographyCli from a file chosen in a file dialog. Each
		/// loaded set is copied into a fresh BibSetID set, checked by SearchUniqueItem against the
		/// entries present before the load, flagged insert and stored at oldLength+i. Both
		/// selections are then cleared and both lists refreshed.
		/// </summary>
		private void FileOpen(object sender, System.EventArgs e)
		{
			string buttonName = Engine.StringManager.GetString("IDS_BibOpenButton", false);
			string filter = Engine.StringManager.GetString("IDS_OPEN_XML_FILTERS", false);

			// If either resource string is missing, no dialog is shown and the remembered folder
			// stays as it was.
			if(buttonName != null && filter != null)
			{
				FileDlg dlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, buttonName,  filter);
				dlg.SetFolder(BibRecentLoadFolder);
				
				if(dlg.ShowDialog(GetHandle()))
				{
					TalretecParameterSet loadParamSet = new TalretecParameterSet((int)ParamID.LoadBibliographySet);
					TalretecParameterArray addList = new TalretecParameterArray(0);
					loadParamSet.SetItemArray((int)ParamID.LoadBibliographyList, addList);
					
					HwpBibliographyCli.Instance.LoadBibliography(dlg.GetPathName(), loadParamSet);
					
					if(loadParamSet.ItemExist((int)ParamID.LoadBibliographyList))
					{
						TalretecParameterArray items = loadParamSet.GetItemArray((int)ParamID.LoadBibliographyList);
						int count = items .GetCount();
						
						if(count > 0)
						{
							TalretecParameterArray from = null;
							int paramID = (int)ParamID.BibList;
							int oldLength = 0;
							
							if(Set.ItemExist(paramID))
							{
								from = Set.GetItemArray(paramID);
								oldLength = from.GetCount();
							}
							else
							{
								from = new TalretecParameterArray(0);
								Set.SetItemArray(paramID, from);
								oldLength = 0;
							}
							
							
							for(int i=0 ; i<count ; i++)
							{
								TalretecParameterSet item = new TalretecParameterSet(BibSetID);
								item.Merge(items.GetItemSet(i));
								
								// Entries with a guid that is already present are dropped; a
								// tag-name clash is resolved inside SearchUniqueItem by renaming
								// item before it is stored.
								if(SearchUniqueItem(item, oldLength))
								{
									item.SetUInt((int)ParamID.ValueChange, 8, (int)ChangeValue.insert); //insert
									from.SetItemSet(oldLength+i, item);
								}
							}
							
							ListSetting(paramID);
							LocalList.SelectedIndex = -1;
							DocList.SelectedIndex = -1;
							List_Update(LocalList);
							List_Update(DocList);
						}
					}
					
					if(loadParamSet != null)
					{
						loadParamSet.Dispose();
						loadParamSet = null;
					}
				}
				
				BibRecentLoadFolder = dlg.GetFolder();
				dlg.Dispose();
			}
		}
		
		/// <summary>
		/// Passes the whole parameter set Set to SaveBibliography with the chosen path; the
		/// remembered save folder is updated even when the dialog is cancelled.
		/// </summary>
		private void FileSave(object sender, System.EventArgs e)
		{
			string buttonName = Engine.StringManager.GetString("IDS_BibSaveButton", false);
			string filter = Engine.StringManager.GetString("IDS_OPEN_XML_FILTERS", false);

			if(buttonName != null && filter != null)
			{
				FileDlg dlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, buttonName,  filter);
				dlg.SetFolder(BibRecentSaveFolder);
				
				if(dlg.ShowDialog(GetHandle()))
				{
					string filename = dlg.GetPathName();
					
					HwpBibliographyCli.Instance.SaveBibliography(filename, Set);
				}
				
				BibRecentSaveFolder = dlg.GetFolder();
				dlg.Dispose();
			}
		}
		
		/// <summary>
		/// Maps the selected row back to its set: it parses the tag name between tagStart and
		/// tagEnd from the row text and returns the first set in that list's array with an equal
		/// BiTagName. Returns null when nothing is selected or the array is missing. ListSetting
		/// only lists entries that have a tag name, so listed rows carry both markers.
		/// </summary>
		private TalretecParameterSet FindItem()
		{
			string item = "";
			TalretecParameterArray from = null;
			if(LocalList.SelectedIndex >= 0)
			{
				item = LocalList.SelectedItem.ToString();
				if(!Set.ItemExist((int)ParamID.BibList))
					return null;
				
				from = Set.GetItemArray((int)ParamID.BibList);
			}
			else if(DocList.SelectedIndex >= 0)
			{
				item = DocList.SelectedItem.ToString();
				if(!Set.ItemExist((int)ParamID.DocBibMarkList))
					return null;
				
				from = Set.GetItemArray((int)ParamID.DocBibMarkList);
			}
			
			if(from != null)
			{
				int c = from.GetCount();
				
				int start = item.IndexOf(tagStart)+1;
				int end = item.IndexOf(tagEnd, start);
				
				string tag = item.Substring(start, end-start);
				
				for(int i=0 ; i<c ; i++) //set 수정
				{
					TalretecParameterSet set = from.GetItemSet(i);
					if(set != null && set.ItemExist((int)ParamID.BiTagName) && tag.Equals(set.GetString((int)ParamID.BiTagName)))
					{
						return set;
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Builds a two-part preview. The citation line has up to three author names followed by
		/// the year; the bibliography line joins title, that author-year text, tag name, address,
		/// pages, journal name, volume and issue with ", ". Example: title "T", author "A", year
		/// "2001", tag "k1" gives the citation "A, 2001" and the bibliography "T, A, 2001, k1".
		/// </summary>
		private string MakePreviewText(TalretecParameterSet item)
		{
			string preview = "";
			
			if(item == null)
				return preview;
			
			string author="";
			if(item.ItemExist((int)ParamID.BiPersons))
			{
				TalretecParameterArray persons = item.GetItemArray((int)ParamID.BiPersons);
				bool japanAndChina = false;
				if(item.ItemExist((int)ParamID.BiLanguageIdCurrent))
				{
					string languageString = item.GetString((int)ParamID.BiLanguageIdCurrent);
					if(languageString == null || languageString.Equals("1042") || languageString.Length == 1) //japanAndChina
						japanAndChina = true;
				}
				
				if(persons != null)
				{
					int personCount = persons.GetCount();
					for(int j=0, examine=0 ; examine<personCount && j<3 ; examine++)
					{
						TalretecParameterSet person = persons.GetItemSet(examine);
						if(person != null)
						{
							string n = "";
							if(japanAndChina)
							{
								if(person.ItemExist((int)ParamID.BiPnLast))
									n = n + person.GetString((int)ParamID.BiPnLast);
								if(person.ItemExist((int)ParamID.BiPnFirst))
									n = n + person.GetString((int)ParamID.BiPnFirst);
							}
							else
							{
								if(person.ItemExist((int)ParamID.BiPnFirst))
									n = n + person.GetString((int)ParamID.BiPnFirst);
								if(person.ItemExist((int)ParamID.BiPnLast))
									n = n + person.GetString((int)ParamID.BiPnLast);										
							}
							if(n.Length > 0)
							{
								if(author.Length > 0)
								{
									if(author.IndexOf(separate, author.Length >= 2 ? author.Length - 2 : author.Length) < 0) //이전에 ", "가 있는지?
										author = author + separate;
								}
								author = author + n;
								j++;	
							}
						}
					}
				}
			}
			
			if(item.ItemExist((int)ParamID.BiPublished))
			{
				if(author.Length > 0)
				{
					if(author.IndexOf(separate, author.Length >= 2 ? author.Length - 2 : author.Length) < 0) //이전에 ", "가 있는지?
						author = author + separate;
				}
				author = author + item.GetString((int)ParamID.BiPublished);
			}
			
			string bi ="";
			if(item.ItemExist((int)ParamID.BiTitle))
			{
				bi = item.GetString((int)ParamID.BiTitle);
			}
			
			if(bi.Length > 0)
			{
				if(bi.IndexOf(separate, bi.Length >= 2 ? bi.Length - 2 : bi.Length) < 0) //이전에 ", "가 있는지?
					bi = bi + separate;
			}
			bi = bi + author;

			if(item.ItemExist((int)ParamID.BiTagName))
			{
				if(bi.IndexOf(separate, bi.Length >= 2 ? bi.Length - 2 : bi.Length) < 0) //이전에 ", "가 있는지?
					bi = bi + separate;
				bi = bi + item.GetString((int)ParamID.BiTagName);
			}
			if(item.ItemExist((int)ParamID.BiAddress))
			{
				if(bi.IndexOf(separate, bi.Length >= 2 ? bi.Length - 2 : bi.Length) < 0) //이전에 ", "가 있는지?
					bi = bi + separate;
				bi = bi + item.GetString((int)ParamID.BiAddress);
			}
			if(item.ItemExist((int)ParamID.BiPages))
			{
				if(bi.IndexOf(separate, bi.Length >= 2 ? bi.Length - 2 : bi.Length) < 0) //이전에 ", "가 있는지?
					bi = bi + separate;
				bi = bi + item.GetString((int)ParamID.BiPages);
			}
			if(item.ItemExist((int)ParamID.BiJournalName))
			{
				if(bi.IndexOf(separate, bi.Length >= 2 ? bi.Length - 2 : bi.Length) < 0) //이전에 ", "가 있는지?
					bi = bi + separate;
				bi = bi + item.GetString((int)ParamID.BiJournalName);
			}
			if(item.ItemExist((int)ParamID.BiVolumeNum))
			{
				if(bi.IndexOf(separate, bi.Length >= 2 ? bi.Length - 2 : bi.Length) < 0) //이전에 ", "가 있는지?
					bi = bi + separate;
				bi = bi + item.GetString((int)ParamID.BiVolumeNum);
			}
			if(item.ItemExist((int)ParamID.BiIssueNum))
			{
				if(bi.IndexOf(separate, bi.Length >= 2 ? bi.Length - 2 : bi.Length) < 0) //이전에 ", "가 있는지?
					bi = bi + separate;
				bi = bi + item.GetString((int)ParamID.BiIssueNum);
			}
			// Strips a trailing ", " left when the last field joined was empty; for example, "T, "
			// becomes "T".
			char[] t = new char[]{',', ' '};
			bi = bi.TrimEnd(t);
			
			// The citation reuses author, which by this point also holds the year.
			preview = Engine.StringManager.GetString("IDS_BibPreviewCitation", false);
			preview = preview + author;
			preview = preview + "\n\n";
			preview = preview + Engine.StringManager.GetString("IDS_BibPreviewBibliography", false);
			preview = preview + " : \n" + bi;
			
			return preview;
		}
		
		/// <summary>
		/// Both list handlers pass the list that raised the event to List_Update.
		/// </summary>
		private void Local_Commanding(object sender, System.EventArgs e)
		{
			List_Update(sender);
		}
		
		private void Document_Commanding(object sender, System.EventArgs e)
		{
			List_Update(sender);
		}
		
		/// <summary>
		/// Sets button states for the list that raised the event and clears the other list's
		/// selection whenever this one has a selection. Down, which copies local to document, is
		/// enabled only for a local selection, and up only for a document selection. The preview
		/// text is replaced only when FindItem finds a set; otherwise the previous text stays.
		/// </summary>
		private void List_Update(object sender)
		{
			Button up = this.Find("IDC_BIB_UP", true) as Button;
			Button down = this.Find("IDC_BIB_DOWN", true) as Button;
			Button edit = this.Find("IDC_BIB_EDIT", true) as Button;
			Button remove = this.Find("IDC_BIB_DELETE", true) as Button;
			
			if((sender as List).SelectedIndex >= 0)
			{
				edit.IsEnabled = true;
				remove.IsEnabled = true;
				if(sender.Equals(LocalList))
				{
					up.IsEnabled = false;
					down.IsEnabled = true;
					DocList.SelectedIndex = -1;
				}
				else
				{
					up.IsEnabled = true;
					down.IsEnabled = false;
					LocalList.SelectedIndex = -1;
				}
			}
			else
			{
				// When the sender has no selection, edit, delete and the other copy button are
				// disabled only if the other list has no selection either.
				if(sender.Equals(LocalList))
				{
					down.IsEnabled = false;
					if(DocList.SelectedIndex < 0)
					{
						up.IsEnabled = false;
						edit.IsEnabled = false;
						remove.IsEnabled = false;
					}
				}
				else
				{
					up.IsEnabled = false;
					if(LocalList.SelectedIndex < 0)
					{
						down.IsEnabled = false;
						edit.IsEnabled = false;
						remove.IsEnabled = false;
					}
				}
			}
			
			TalretecParameterSet selectedItem = FindItem();
			if(selectedItem != null)
			{
				PreviewBibItem.Text = MakePreviewText(selectedItem);
			}
		}
		
		/// <summary>
		/// Both lists are rebuilt because each row's text, and with it the sort order, depends on
		/// the chosen sort field.
		/// </summary>
		private void Sort_Commanding(object sender, System.EventArgs e)
		{
			ListSetting((int)ParamID.BibList);
			ListSetting((int)ParamID.DocBibMarkList);
		}
	}
}
