/*
 * Stores print statements as strings and parses them on demand. Each statement is a command word
 * followed by comma-separated name=value pairs. getCommand and getParm both reset the shared read
 * position and then pull tokens one at a time from getToken, so each call rescans its statement
 * from the start. Because index and pos are fields, two parses must not be interleaved.
 */
using System;
using System.Collections;

namespace garvadex
{
public class PrintData
{
	private ArrayList printArryList;
	private int index;
	private int pos;
	
	public PrintData(){
		printArryList=new ArrayList();
	}
	
	public void clear(){
		printArryList.Clear();
	}

	public void addPrintStatement(string statement){
		printArryList.Add(statement);
	}

	public int count()
	{
		return printArryList.Count;
	}

	public String getCommand(int indexValue)
	{
		String Token;
		String command="";

		// An out-of-range index makes getToken return null, so the command comes back as an empty
		// string.
		resetTokenReadPointer(indexValue);

		Token=getToken();
		if(Token!=null){
			command=Token;
		}

		return command;
	}

	public String getParm(int indexValue, String parmName)
	{
		String Token;
		String Parm;
		String retValue="";
		bool loopContinue=true;

		resetTokenReadPointer(indexValue);

		// Skips the command token so that only the pairs are searched. For the statement TEXT
		// x=10, s="a ""b""", asking for s reads x, =, 10 and the comma, then s and =, and returns
		// a "b". If the name is missing, or a pair is not followed by a comma, the search ends
		// with an empty string.
		Token=getToken();
		
		do{
			Parm=getToken();
			if(Parm!=null){
				Token=getToken();
				if(Token=="="){
					Token=getToken();
					if(Token!=null){
						if(Parm==parmName){
							retValue=Token;
							loopContinue=false;
						}else{
							Token=getToken();
							if(Token!=null){
								if(Token!=","){
									loopContinue=false;
								}
							}else{
								loopContinue=false;
							}
						}
					}else{
						loopContinue=false;
					}
				}else{
					loopContinue=false;
				}
			}else{
				loopContinue=false;
			}
		}while(loopContinue==true);

		return retValue;
	}


	private void resetTokenReadPointer(int indexValue)
	{
		index=indexValue;
		pos=0;
	}

	private String getToken()
	{
		String retValue=null;
		String buff="";
		String strBuff;
		bool loopContinue;

		if(index<0 || index >= printArryList.Count){
			return retValue;
		}else{
			buff=(String)printArryList[index];
		}

		if(pos<0 || pos >= buff.Length){
			return retValue;
		}else{
			strBuff=buff.Substring(pos, 1);
			pos++;
		}

		// Leading spaces are skipped. Reaching the end while skipping gives null, which the
		// callers treat as the end of the statement.
		while(strBuff==" "){
			if(pos<buff.Length){
				strBuff=buff.Substring(pos, 1);
				pos++;
			}else{
				strBuff="";
			}
		}
		if(strBuff==""){
			return retValue;
		}
	
		if(strBuff=="="){
			retValue=strBuff;
		}else if(strBuff==","){
			retValue=strBuff;
		}else if(strBuff=="\""){
			retValue="";
			loopContinue=true;
			do{
				if(pos<buff.Length){
					strBuff=buff.Substring(pos, 1);
					pos++;
					if(strBuff=="\""){
						// Two quotes in a row stand for one literal quote, and a single quote
						// closes the string. An unclosed string runs to the end of the statement.
						// An empty quoted value yields an empty string rather than null, so
						// getParm still accepts it.
						if(pos<buff.Length && buff.Substring(pos, 1)=="\""){
							pos++;
							retValue+=strBuff;
						}else{
							loopContinue=false;
						}
					}else{
						retValue+=strBuff;
					}
				}else{
					loopContinue=false;
				}
			}while(loopContinue==true);
		}else if("-+0123456789.".IndexOf(strBuff)!=-1){
			// A sign is accepted only as the first character, so 1-2 is read as 1 and then -2.
			// Dots are not limited to one per number.
			retValue=strBuff;
			loopContinue=true;
			do{
				if(pos<buff.Length){
					strBuff=buff.Substring(pos, 1);
					if("0123456789.".IndexOf(strBuff)!=-1){
						retValue+=strBuff;
						pos++;
					}else{
						loopContinue=false;
					}
				}else{
					loopContinue=false;
				}
			}while(loopContinue==true);			
		}else{
			retValue=strBuff;
			loopContinue=true;
			do{
				if(pos<buff.Length){
					strBuff=buff.Substring(pos, 1);
					if(strBuff==" "){
						loopContinue=false;
					}else if(strBuff=="="){
						loopContinue=false;
					}else if(strBuff==","){
						loopContinue=false;
					}else{
						retValue+=strBuff;
						pos++;
					}
				}else{
					loopContinue=false;
				}
			}while(loopContinue==true);	
		}
		return retValue;
	}

}


}
