/*
 * Parses declaration lines into entries of ListVar and DefineArea, which are tables shared with
 * the rest of this partial class. The variable parsers upper-case the line and take the name
 * before the first space. They reject a name already known to ContrDup, then match the type after
 * AS against TipiVar. Problems go to ErrorRaise with an index into SyntaxError. A successful
 * declaration fills ListVar[Nvar] and calls IncNvar, while TotalVarSystem, TotalVarVSD and
 * TotalVarSdo track area sizes or counts. SostituteAlias runs over the stored defines and expands
 * define names that appear inside other aliases.
 */
using System;

using EvvaTo.Utility;
using EldeTro.Utils;


namespace EvvaTo.Compilers.ELSAVIA 
{
	public partial class ElsaviaCompNet {
		
		// Controllo se la variabile è stata dichiarata variabile di sistema
		private void CercaVarSystem(string str)
		{
			sbyte Max;
			int i,k,eVet,eBit;
			string NomeVar=string.Empty;
			string wStr=string.Empty;
			string OutStr=string.Empty;
			int NumP=0;
			
			// Unlike the other variable parsers, this line does not go through DiscrDefine; it is
			// only upper-cased with the invariant culture and stripped of trailing whitespace.
			string NomeVarAs=str.ToUpper(System.Globalization.CultureInfo.InvariantCulture).TrimEnd(null);
			
			// Cerco Nome Variabile
			eVet=BuilderUtils.InStr(0,NomeVarAs," ");
			// k remembers where the name ends, so the later AS search starts after the name and
			// cannot match letters inside it.
			k=eVet;
			// InStr positions are used as 1-based, with -1 for not found, so copying eVet-1
			// characters keeps exactly the name before the first space.
			BuilderUtils.strncpy(ref NomeVar,NomeVarAs,eVet-1);
			
			// Cerco Vettore
			NumP=1;
			// A plain name keeps NumP at 1 and Max at 0, so the size formula below works for
			// scalars and arrays alike.
			Max=0;
			eVet=BuilderUtils.InStr(0,NomeVar,"(");
			
			if (eVet!=(-1))
			{
				eBit=BuilderUtils.InStr(0,NomeVar,")");
				if (eBit==(-1)) // manca )
                {
                    ErrorRaise(SyntaxError[1], -1, NomeVar, 1);
					return;
				} 
				// Takes the text between the parentheses: for "PAR(10)", eVet is 4 and eBit is 7,
				// so the two characters "10" are read and the name is cut to "PAR".
				BuilderUtils.strncpy(ref wStr,NomeVar.Substring(eVet),eBit-eVet-1);
				NumP=ValueConverter.Val(wStr);
				NomeVar=NomeVar.Substring(0,eVet-1);
				Max=1;
			}

            // The duplicate check runs on the bare name, after any array suffix has been removed.
            if (ContrDup(NomeVar))
            {
                ErrorRaise(SyntaxError[2], -1, NomeVar, 2);
				return;
			}

            // Cerco tipo i->  AS s -> AT 16; ID 2
            eVet = BuilderUtils.InStr(k, NomeVarAs, "AS");
            if (eVet != -1)
            {
                wStr = NomeVarAs.Substring(eVet + 2).Trim();
                // Only TipiVar slots 1 through 53 are searched, and a type matches only when its
                // Code is 6; a type name that exists with another Code ends in SyntaxError[3].
                for (i = 1;i <= 53;i++)
                {
                    if (ElsaviaCompNet.TipiVar[i].Tipo == wStr && ElsaviaCompNet.TipiVar[i].Code == 6)
                    {
                        ListVar[Nvar].Code = 6;
                        ListVar[Nvar].Nome = NomeVar;
                        ListVar[Nvar].Tipo = (sbyte) i;
                        ListVar[Nvar].IsFunc = 0;
                        ListVar[Nvar].Vettore = Max;
                        // The variable starts at the current end of the system area, which then
                        // grows by element size times count; a 2-byte type with NumP 10 moves the
                        // next address by 20.
                        ListVar[Nvar].Addr = TotalVarSystem;
                        TotalVarSystem += ElsaviaCompNet.TipiVar[i].Nbyte * NumP;
                        ListVar[Nvar].LenTot = ElsaviaCompNet.TipiVar[i].Nbyte * NumP;
                        ListVar[Nvar].Vect = NumP;
                        IncNvar();
                        return;
                    }
                }
                ErrorRaise(SyntaxError[3], -1, NomeVarAs, 3);
                return;
            }
            // Reached when no AS follows the name.
            ErrorRaise(SyntaxError[3], -1, NomeVarAs, 3);
        }

		// Controllo se la variabile è stata dichiarata sdo
		private void CercaVarSdo(string str)
		{
			int i,knum,k1,k2;
			string NomeVar=string.Empty;
			string wStr=string.Empty;
			string wStr1=string.Empty;
			string wStr3=string.Empty;
			string OutStr=string.Empty;
			int wI;

			string NomeVarAs=string.Empty;
			DiscrDefine(str,ref NomeVarAs);
			NomeVarAs=NomeVarAs.ToUpper(System.Globalization.CultureInfo.InvariantCulture).TrimEnd(null);
			
			
			// Cerco Nome Variabile
			k1=BuilderUtils.InStr(0,NomeVarAs," ");
			BuilderUtils.strncpy(ref NomeVar,NomeVarAs,k1-1);
			
			
			if (ContrDup(NomeVar))
			{
                ErrorRaise(SyntaxError[2], -1, NomeVar, 2);
				return;
			}
			// Cerco tipo i->  AS s -> AT 16; ID 2
			k1=BuilderUtils.InStr(0,NomeVarAs," AS ");
			k2=BuilderUtils.InStr(0,NomeVarAs," AT ");
			knum=BuilderUtils.InStr(0,NomeVarAs," ID ");
			
			// Each piece starts just past its keyword and ends at the next keyword, then is
			// trimmed, leaving the type text, the AT value and the ID value.
			BuilderUtils.strncpy(ref wStr1,NomeVarAs.Substring(k1+3),k2-k1-3);
			wStr1=wStr1.Trim();
			BuilderUtils.strncpy(ref wStr,NomeVarAs.Substring(k2+3),knum-k2-3);
			wStr=wStr.Trim();
			wStr3=NomeVarAs.Substring(knum+3).Trim();
			
			wI=ValueConverter.Val(wStr);
			i=ValueConverter.Val(wStr3);
			// The address packs AT into the high byte and ID into the low byte: AT 2 ID 16 gives
			// 2*256+16 = 528.
			wI=wI*256;
			wI=wI+i;


			if (k1!=(-1)) // se trovato una parte dichiarata
			{
				for (i = 1;i <= 53;i++)
				{
					// SDO types must carry Code 7 in TipiVar.
					if (ElsaviaCompNet.TipiVar[i].Tipo == wStr1 && ElsaviaCompNet.TipiVar[i].Code == 7)
					{
						ListVar[Nvar].Code = 7;
						ListVar[Nvar].Nome = NomeVar;
						ListVar[Nvar].Tipo = (sbyte) i;
						ListVar[Nvar].Addr = wI;
						ListVar[Nvar].Vettore = 0;
						ListVar[Nvar].Vect = 1;
						ListVar[Nvar].IsFunc = 0;
						// TotalVarSdo counts SDO declarations, not bytes.
						TotalVarSdo++;
						IncNvar();
						return;
					}
				}

				ErrorRaise(SyntaxError[3], -1, NomeVarAs, 3);
				return;
			}
			ErrorRaise(SyntaxError[3], -1, NomeVarAs, 3);
		}

		// Cerco variabile vsd
		private void CercaVarVSD(string str)
		{
			sbyte Max;
			int k,eVet,eBit;
			string NomeVar=string.Empty;
			string wStr=string.Empty;
			string OutStr=string.Empty;
			string NomeVarAs=string.Empty;
			int NumP=0;


			DiscrDefine(str,ref NomeVarAs);
			NomeVarAs=NomeVarAs.ToUpper(System.Globalization.CultureInfo.InvariantCulture).TrimEnd(null);
			
			// Cerco Nome Variabile
			eVet=BuilderUtils.InStr(0,NomeVarAs," ");
			k=eVet;
			BuilderUtils.strncpy(ref NomeVar,NomeVarAs, eVet-1);

			// Cerco Vettore
			NumP=1;
			Max=0;

			// The reserved name _VETT_VSD() declares the whole VSD area as one array of LenAreaVSD
			// elements at address 0; it skips the duplicate check and the type lookup and sets no
			// Code.
			if (NomeVar == "_VETT_VSD()")
			{
				ListVar[Nvar].Nome = "_VETT_VSD";
				ListVar[Nvar].Tipo = 24;// word
				ListVar[Nvar].Addr = 0;
				ListVar[Nvar].Vect = LenAreaVSD;
				ListVar[Nvar].Vettore = 1;
				IncNvar();
				return;
			}
			eVet=BuilderUtils.InStr(0,NomeVar,"(");
			if (eVet!=(-1))
			{
				eBit=BuilderUtils.InStr(0,NomeVar,")");
				if (eBit==(-1)) // manca )
				{
                    ErrorRaise(SyntaxError[1], -1, NomeVar, 1);
					return;
				} 
				BuilderUtils.strncpy(ref wStr,NomeVar.Substring(eVet),eBit-eVet-1);
				NumP=ValueConverter.Val(wStr);
				NomeVar=NomeVar.Substring(0,eVet-1);
				Max=1;
			}

            if (ContrDup(NomeVar))
            {
                ErrorRaise(SyntaxError[2], -1, NomeVar, 2);
                return;
            }

            eVet=BuilderUtils.InStr(k,NomeVarAs,"AS") ;

            if (eVet!=-1)
            {
                wStr=NomeVarAs.Substring(eVet+2).Trim();

                for (Int32 i = 1; i <= 53; i++)
                {
                    // VSD types must carry Code 4 in TipiVar.
                    if ((ElsaviaCompNet.TipiVar[i].Tipo == wStr) &&(ElsaviaCompNet.TipiVar[i].Code==4))
                    {
                        ListVar[Nvar].Code = 4;
                        ListVar[Nvar].Nome = NomeVar;
                        ListVar[Nvar].Tipo = (sbyte) i;
                        ListVar[Nvar].Vettore = Max;
                        ListVar[Nvar].Addr = TotalVarVSD;
                        // Each VSD declaration advances TotalVarVSD by a fixed 18, whatever the
                        // type size or the element count NumP.
                        TotalVarVSD= TotalVarVSD+18;
                        ListVar[Nvar].Vect = NumP;
                        ListVar[Nvar].IsFunc = 0;
                        IncNvar();
                        return;
                    }
                }

                ErrorRaise(SyntaxError[3], -1, NomeVarAs, 3);
                return;
            }
            ErrorRaise(SyntaxError[3], -1, NomeVarAs, 3);
		}
		
		// CercaVarBit
		private void CercaVarBit(ref string Lt,int InpOp) 
		{
			int Eq,Spc,E1,i,Max,BitP;
			string NomeVar=string.Empty;
			string wStr=string.Empty;
			string wS=string.Empty;
			string d2=string.Empty;
            int     NBit=-1;
			
			// Lt is passed by reference, so the caller's string is replaced by the DiscrDefine
			// result, upper-cased and with trailing whitespace removed.
			DiscrDefine(Lt,ref Lt);
			Lt=Lt.ToUpper(System.Globalization.CultureInfo.InvariantCulture).TrimEnd(null);

			
			// Cerco Nome Variabile
            Spc = BuilderUtils.InStr(0,Lt," ");
            Eq=Spc;
            BuilderUtils.strncpy(ref NomeVar,Lt,Spc-1);
			
			if (ContrDup(NomeVar))
			{
                string msg = "Var:" + NomeVar + " - " + Lt;
                ErrorRaise(SyntaxError[2], -1, msg, 2);
                return;
			}
			
			// Cerco tipo i->  AS s.7
			Spc=BuilderUtils.InStr(Eq,Lt,"AS");
				
			if (Spc !=(-1))
			{
				E1=BuilderUtils.InStr(Spc,Lt,".");
				if (E1==(-1)) // manca .
				{
					ErrorRaise(SyntaxError[3],-1,Lt,3);
					return;
				}
				i = E1;
				// Walks every further dot so that E1 ends on the last one; in "X AS MOTORE.BIT.3"
				// the base name becomes MOTORE.BIT and the bit becomes 3.
				while ((E1 = BuilderUtils.InStr(E1 + 1, Lt, ".")) != -1)
				{
					i=E1;
				}
				
				E1=i;//================ Prende l'ultimo . nel caso di variabili scomposte M.BIT.BIT .... nome struct = M.BIT nel caso di Motore.BIT.BIT
				
				BuilderUtils.strncpy(ref wStr, Lt.Substring(Spc+2), E1 - Spc - 3);
				wStr = wStr.Trim();
				// A base written as BASE(4) is split into the name BASE and the element index 4 in
				// NBit.
				Max=BuilderUtils.InStr(0,wStr,"(");
				if (Max!=(-1))
                {
                    // Anello architettura I0.0(4096)
					wS=wStr.Substring(Max);
					wStr=wStr.Substring(0, Max - 1);
					Max=BuilderUtils.InStr(0,wS,")");
					wS=wS.Substring(0, Max - 1).Trim();
					NBit=BuilderUtils.atoi(wS);
                }

				// Here the check is inverted: the base must already be declared, otherwise
				// SyntaxError[4] is raised with the base name appended.
				if (!ContrDup(wStr))
				{
					ErrorRaise(SyntaxError[4]+ wStr,NlineaReal,"",4);
					return;
				}
				
				d2=Lt.Substring(E1).Trim();

				// The text after the last dot is the bit number and must be numeric.
				if (!BuilderUtils.IsNumeric(d2))
				{
					ErrorRaise(SyntaxError[7],-1,wStr+"."+d2,7);
                    return;
                }
                
                // Check sintassi struttura .XX senza call
                if (ListVar[AddrListVar].Tipo == 7)
				{
					ErrorRaise(SyntaxError[7],-1,wStr+"."+d2,7);
                    return;
                }

                // The element index becomes an address offset through the base type's width: Tipo
                // 2 or 5 doubles it, Tipo 3 multiplies it by 4, and other types keep it. Index 4
                // on a Tipo 3 base adds 16, and no index adds 0.
                if (NBit != -1)
                {
                    // calcolo multiplo
                    int ni = 1;
                    if (ListVar[AddrListVar].Tipo == 2 || ListVar[AddrListVar].Tipo == 5) { ni = 2; }
                    if (ListVar[AddrListVar].Tipo == 3) { ni = 4; }
                    NBit = NBit * ni;
                }
                else
                {
                    NBit = 0;
                }
                BitP = (sbyte)ValueConverter.Val(d2);
				
				// Guards ListVar before writing, and throws PxBuildException carrying Nvar rather
				// than reporting a syntax error.
				if (Nvar >= ListVar.Length)
				{
					throw new PxBuildException("Out of index in the variables array",Nvar);
				}
				try
				{
					// The bit entry takes its own type from InpOp and its address from the base
					// plus the element offset, recording the base type and bit number in TipoOrg
					// and BitOrg.
					ListVar[Nvar].Code=2;
					ListVar[Nvar].Nome=NomeVar;
					ListVar[Nvar].Tipo=(sbyte) InpOp;
					ListVar[Nvar].Addr=ListVar[AddrListVar].Addr + NBit ;
					ListVar[Nvar].Vettore=0;
					ListVar[Nvar].Vect=1;
					ListVar[Nvar].IsFunc=0;
					ListVar[Nvar].TipoOrg=ListVar[AddrListVar].Tipo;
					ListVar[Nvar].BitOrg=(sbyte) BitP;
				}
				catch(Exception se)
				{
					throw se;
				}
				IncNvar();
				return;
			}
			ErrorRaise(SyntaxError[3],-1,Lt,3);
		}

		// Controllo se il define è già stato dichiarato
		// Estrai gli alias dalla stringa
		private void CercaDefine(string Lt)
		{
			int eq;
			string NomeVar1=string.Empty;
			string wStr1=string.Empty;
			string wStr2=string.Empty;

			eq=BuilderUtils.InStr(0,Lt," ");
			// Copies up to and including the first space and then trims, so the define name is
			// everything before that space.
			BuilderUtils.strncpy(ref NomeVar1,Lt,eq);
			NomeVar1=NomeVar1.Trim();


			if (ContrDupDefine(NomeVar1))
			{
				ErrorRaise(SyntaxError[5],-1,NomeVar1,5);
				return;
			}

			// AS is searched in an upper-case copy, so the keyword is case-insensitive, but the
			// alias is cut from the original Lt and keeps its case.
			wStr2=Lt.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			eq=BuilderUtils.InStr(0,wStr2," AS ");
			if (eq!=(-1))
			{
				// eq+3 is the first character after " AS "; if it lies past the end, the alias
				// would be empty and SyntaxError[6] is raised.
				if (eq+3 >= Lt.Length)
				{
					ErrorRaise(SyntaxError[6],-1,Lt,6);
					return;
				}
				wStr1=Lt.Substring(eq+3).Trim();
				// Any exception while storing, such as PuntDefine beyond the bounds of DefineArea,
				// is reported as SyntaxError[6] and leaves PuntDefine unchanged.
				try
				{
					DefineArea[PuntDefine].Nome=NomeVar1;
					DefineArea[PuntDefine].Alias=wStr1;
					PuntDefine++;
				}
				catch (Exception)
				{
					ErrorRaise(SyntaxError[6],-1,Lt,6);
				}
			}
			else
			{
				ErrorRaise(SyntaxError[6],-1,Lt,6);
			}
		}

		// Sostituisci gli alias originari con quelli più recenti

		private void SostituteAlias()
		{
			int i,j,p1,p2,p3;
			string Str1=string.Empty;
			string VarStr=string.Empty;
			string DestStr=string.Empty;
			string SorStr=string.Empty;
			
			p2=0;
			p1=0;
			// For every define i, each alias j is rewritten so that whole-word occurrences of name
			// i become alias i; j-- repeats the same alias after every match until none is found.
			for (i = 0;i <= PuntDefine - 1;i++)
			{
				Str1=DefineArea[i].Nome;
				for (j = 0;j <= PuntDefine - 1;j++)
				{
					// Se Trova il match
					p3=BuilderUtils.InStr(p1,DefineArea[j].Alias,Str1);
                    // Controllo se tra due virgole
                    while (ContrFraVirg(p3, DefineArea[j].Alias))
                    { 
                        // While ContrFraVirg reports the match, the search resumes one character
                        // after it.
                        p1=p3+1; 
                        p3=BuilderUtils.InStr(p1,DefineArea[j].Alias,Str1);
                    }                    
					p1=0;

					if (p3!=(-1))
					{
                        // Controllo che non sia substring
                        p2=0;
                        // A match is replaced only if its neighbours are operators per
                        // operator_index or characters up to space, so a name A is not replaced
                        // inside AB.
                        if (p3==1) // primo carattere: controllo solo il carattere dopo
                        {
                            if (Str1.Length>=DefineArea[j].Alias.Length) // ultimo carattere
                            {  
                                // '\0' counts as a separator because it is below ' '.
                                BuilderUtils.SetChar(ref VarStr,0,'\0');
                            }
                            else
                            {
                                BuilderUtils.SetChar(ref VarStr,0,DefineArea[j].Alias[p3-1+Str1.Length]);
                            }
                            if (operator_index(VarStr)>0 || VarStr[0]<=' ')
                            {
                                p2=1;
                            }
                        }
                        else if (p3-1+Str1.Length==DefineArea[j].Alias.Length) // ultimo carattere: controllo solo il carattere prima
                        {
                            if (p3>2)
                            {
                                BuilderUtils.SetChar(ref VarStr,0,DefineArea[j].Alias[p3-2]);
                                if (operator_index(VarStr)>0 || VarStr[0]<=' ')
                                {
                                    p2=1;
                                }
                            }
                            else
                            {
                                p2=1;
                            }
                        }
                        else
                        {
                            // Controllo carattere prima
                            BuilderUtils.SetChar(ref VarStr,0,DefineArea[j].Alias[p3-2]);

                            // Anche buono =, \s \r \n \t (spazio tab)
                            if (operator_index(VarStr)>0 || VarStr[0]<=' ')
                            {
                                // Controllo carattere dopo
                                if (Str1.Length>=DefineArea[j].Alias.Length) // ultimo carattere
                                {
                                    BuilderUtils.SetChar(ref VarStr,0,'\0');
                                }
                                else
                                {
                                    BuilderUtils.SetChar(ref VarStr,0,DefineArea[j].Alias[p3-1+Str1.Length]);
                                }
                                if (operator_index(VarStr)>0 || VarStr[0]<=' ')
                                {
                                    p2=1; // sostituisco
                                }
                            }
                        }
                      
						if (p2!=0)
						{
                            // Rebuilds alias j as the prefix before the match, then alias i, then
                            // the rest: with A AS B and alias "A+1", the result is "B+1" if
                            // operator_index accepts '+'.
                            BuilderUtils.strncpy(ref DestStr,DefineArea[j].Alias,p3-1);
                            SorStr=DefineArea[j].Alias.Substring(p3-1+Str1.Length);
                            DestStr=DestStr+DefineArea[i].Alias+SorStr;

							DefineArea[j].Alias=DestStr;
							// The next search on this alias starts at the end of the inserted
							// text, so the substituted alias is not rescanned.
							p1=DestStr.Length-SorStr.Length;
							j--;

                        } // if p2<>0
                        else
                        {
                            // A rejected match moves the start to p3, one past the occurrence's
                            // first character, so the same occurrence is not found again.
                            p1=p3;
                            j--;
                        }
					} // if p3<>-1
				} // next j
			} // next i
			
		}
	}
}
