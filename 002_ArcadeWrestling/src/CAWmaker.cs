/*
 * Maps numeric create-a-wrestler choices onto the textures and body meshes of a T2DShape3D found
 * by name in the Torque object database. Static string tables list the asset names for each part.
 * CAWSetting takes a part number and an option number, picks the table entry, loads it through the
 * current content manager and stores it with a color tint in the shared material
 * Game.wmaterials[wm], then binds that material to mesh material slot 0. Part 0 also swaps the
 * whole body shape from a DTS file and then falls through to the hair part. When an option runs
 * one past a table's end, both the local choice and the cursor in
 * Game.currentCAWPositions[Game.CawLookYsPos] step back by one, while CAWReset and CAWSetting2
 * only replace entries of the shape's material list.
 */
using System;
using RenveBex.Torque.Core;
using RenveBex.Torque.XNA;
using RenveBex.Torque.T2D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;


namespace ArcadeWrestling
{
    /// <summary>
    /// Holds only static tables and static methods, so every call works on global state kept in
    /// Game (wmaterials, theColors, currentCAWPositions, currentCAWColors, dtsshape) and on the
    /// named scene object. Calls for different wrestlers are told apart only by the object name and
    /// the wm material index.
    /// </summary>
    public static class CAWmaker
    {
        /// <summary>
        /// Eye asset names, loaded by part 2 as "data/shapes/" plus the entry; the array position
        /// is the option number, so option 0 loads the asset named nothing and option 10 loads
        /// neweyes10. Entries carry no file extension because the content manager takes asset
        /// names, not file names.
        /// </summary>
        public static string[] eyesArray = new string[]{//11
            "nothing", //no eyes
		    "neweyes01",
		    "neweyes02",
		    "neweyes03",
		    "neweyes04",
		    "neweyes05",
		    "neweyes06",
		    "neweyes07",
		    "neweyes08",
		    "neweyes09",
		    "neweyes10"};
        /// <summary>
        /// Mouth asset names for part 3, indexed by option number in the same way; option 0 is the
        /// nothing asset and the highest valid option is 8.
        /// </summary>
        public static string[] mouthArray = new string[]{//9
		    "nothing",//no mouth
		    "newmouth01",
		    "newmouth02",
		    "newmouth03",
		    "newmouth04",
		    "newmouth05",
		    "newmouth06",
		    "newmouth07",
		    "newmouth08"};
        /// <summary>
        /// Face asset names for part 4; option n from 1 to 26 loads newface with the same two-digit
        /// number, and option 0 loads the nothing asset.
        /// </summary>
        public static string[] faceArray = new string[]{//27
		    "nothing",//no hair
		    "newface01",
		    "newface02",
		    "newface03",
		    "newface04",
		    "newface05",
		    "newface06",
		    "newface07",
		    "newface08",
		    "newface09",
		    "newface10",
		    "newface11",
		    "newface12",
		    "newface13",
		    "newface14",
		    "newface15",
		    "newface16",
		    "newface17",
		    "newface18",
		    "newface19",
		    "newface20",
		    "newface21",
		    "newface22",
		    "newface23",
		    "newface24",
		    "newface25",
		    "newface26"};
        /// <summary>
        /// Color file names with extensions: three default entries first, then sixteen plain colors
        /// in alphabetical order.
        /// </summary>
        public static string[] skinArray = new string[]{//19
		    "default.png",
		    "default01.png",
		    "default02.png",
		    "black.jpg",
		    "blue.jpg",
		    "brown.jpg",
		    "cyan.jpg",
		    "darkgreen.jpg",
		    "dblue.jpg",
		    "gray.jpg",
		    "green.jpg",
		    "lightyellow.jpg",
		    "orange.jpg",
		    "pink.jpg",
		    "purple.jpg",
		    "red.jpg",
		    "violet.jpg",
		    "white.jpg",
		    "yellow.jpg"};
        /// <summary>
        /// Names with file extensions; entry 0 is nothing.png and entries 1 to 34 are fhair01.jpg
        /// to fhair34.jpg, so the entry number equals the two-digit file number.
        /// </summary>
        public static string[] fhairArray = new string[]{//35
		    "nothing.png",//nothing
		    "fhair01.jpg",
		    "fhair02.jpg",
		    "fhair03.jpg",
		    "fhair04.jpg",
		    "fhair05.jpg",
		    "fhair06.jpg",
		    "fhair07.jpg",
		    "fhair08.jpg",
		    "fhair09.jpg",
		    "fhair10.jpg",
		    "fhair11.jpg",
		    "fhair12.jpg",
		    "fhair13.jpg",
		    "fhair14.jpg",
		    "fhair15.jpg",
		    "fhair16.jpg",
		    "fhair17.jpg",
		    "fhair18.jpg",
		    "fhair19.jpg",
		    "fhair20.jpg",
		    "fhair21.jpg",
		    "fhair22.jpg",
		    "fhair23.jpg",
		    "fhair24.jpg",
		    "fhair25.jpg",
		    "fhair26.jpg",
		    "fhair27.jpg",
		    "fhair28.jpg",
		    "fhair29.jpg",
		    "fhair30.jpg",
		    "fhair31.jpg",
		    "fhair32.jpg",
		    "fhair33.jpg",
		    "fhair34.jpg"};
        /// <summary>
        /// The skinArray list shifted up by one, with nothing.png inserted at position 0, so option
        /// n here names the same file as option n - 1 in skinArray. Example: colorArray[4] and
        /// skinArray[3] are both black.jpg.
        /// </summary>
        public static string[] colorArray = new string[]{//20
		    "nothing.png", //nothing for this one
		    "default.png",
		    "default01.png",
		    "default02.png",
		    "black.jpg",
		    "blue.jpg",
		    "brown.jpg",
		    "cyan.jpg",
		    "darkgreen.jpg",
		    "dblue.jpg",
		    "gray.jpg",
		    "green.jpg",
		    "lightyellow.jpg",
		    "orange.jpg",
		    "pink.jpg",
		    "purple.jpg",
		    "red.jpg",
		    "violet.jpg",
		    "white.jpg",
		    "yellow.jpg"};
        /// <summary>
        /// Chest asset names for part 5; option 0 is the nothing asset and options 1 to 21 load
        /// newchest01 to newchest21.
        /// </summary>
        public static string[] chestArray = new string[]{//22
		    "nothing",//Nothing for this one
		    "newchest01",
		    "newchest02",
		    "newchest03",
		    "newchest04",
		    "newchest05",
		    "newchest06",
		    "newchest07",
		    "newchest08",
		    "newchest09",
		    "newchest10",
		    "newchest11",
		    "newchest12",
		    "newchest13",
		    "newchest14",
		    "newchest15",
		    "newchest16",
		    "newchest17",
		    "newchest18",
		    "newchest19",
		    "newchest20",
		    "newchest21"};
        /// <summary>
        /// Design asset names for part 10; options 1 to 32 line up with the design file numbers,
        /// and option 0 is the nothing asset.
        /// </summary>
        public static string[] designArray = new string[]{//33
		    "nothing", //Nothing for this one
		    "design01",
		    "design02",
		    "design03",
		    "design04",
		    "design05",
		    "design06",
		    "design07",
		    "design08",
		    "design09",
		    "design10",
		    "design11",
		    "design12",
		    "design13",
		    "design14",
		    "design15",
		    "design16",
		    "design17",
		    "design18",
		    "design19",
		    "design20",
		    "design21",
		    "design22",
		    "design23",
		    "design24",
		    "design25",
		    "design26",
		    "design27",
		    "design28",
		    "design29",
		    "design30",
		    "design31",
		    "design32"};
        /// <summary>
        /// Knee asset names for part 11: only two options, the nothing asset and knee01, so a
        /// cursor value of 2 is stepped back to 1.
        /// </summary>
        public static string[] kneeArray = new string[]{//2
		    "nothing",//Nothing for this one
		    "knee01"
        };
        /// <summary>
        /// Boot asset names for part 12, again only the nothing asset and one boot asset; a cursor
        /// value of 2 is pulled back to 1.
        /// </summary>
        public static string[] bootArray = new string[]{//2
            "nothing",//Nothing for this on
        "boot"
        };
        /// <summary>
        /// Leg asset names for part 9. There is no newleg03 entry, so from option 3 on the option
        /// number and the file number differ: option 3 loads newleg04 and option 4 loads newleg05.
        /// </summary>
        public static string[] legArray = new string[]{//5
		    "nothing",//Nothing for this one
            "newleg01",
		    "newleg02",
		    "newleg04",
            "newleg05"
        };
        /// <summary>
        /// Arm asset names for part 6, giving options 0 to 3.
        /// </summary>
        public static string[] armArray = new string[]{//4
		    "nothing",//Nothing for this one
		    "newarm01",
		    "newarm02",
		    "newarm03"
        };
        /// <summary>
        /// Hand asset names for part 7, giving options 0 to 4.
        /// </summary>
        public static string[] handArray = new string[]{//5
		    "nothing",//Nothing for this one
		    "newhand01",
		    "newhand02",
		    "newhand03",
		    "newhand04"
        };
        /// <summary>
        /// Ten waist entries followed by the sixteen plain color files that skinArray also lists
        /// after its three default entries.
        /// </summary>
        public static string[] waistArray = new string[]{//26
		    "waist01.jpg",
		    "waist02.jpg",
		    "waist03.jpg",
		    "waist04.jpg",
		    "waist05.jpg",
		    "waist06.jpg",
		    "waist07.jpg",
		    "waist08.jpg",
		    "waist09.jpg",
		    "waist10",
		    "black.jpg",
		    "blue.jpg",
		    "brown.jpg",
		    "cyan.jpg",
		    "darkgreen.jpg",
		    "dblue.jpg",
		    "gray.jpg",
		    "green.jpg",
		    "lightyellow.jpg",
		    "orange.jpg",
		    "pink.jpg",
		    "purple.jpg",
		    "red.jpg",
		    "violet.jpg",
		    "white.jpg",
		    "yellow.jpg"};




        /// <summary>
        /// Looks up the named shape and puts a new Material into material slot 1; unlike CAWReset
        /// it sets no Name on the replacement. The object named n must exist and be a T2DShape3D:
        /// the cast throws InvalidCastException for any other type, and a null lookup result fails
        /// on pcs.Shape.
        /// </summary>
        public static void CAWSetting2(int index, int slot, string n)
        {// dupe function that is only used on 1st turn to init caw
		    T2DShape3D pcs = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(n);
            
            RenveBex.Torque.TS.Material x = new RenveBex.Torque.TS.Material();
            pcs.Shape.MaterialList[1]=x;//kludge for bug that starts stance as default
            
        }
        /// <summary>
        /// Puts one Material named nothing.png into slots 0, 1 and 2 of the named shape. All three
        /// slots hold the same object, so a later change made through one of them, such as setting
        /// its _renderMaterial, shows on all three until a slot is replaced.
        /// </summary>
        public static void CAWReset(string n)
        {// return caw upper body parts to default
		    T2DShape3D pcs = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(n);
		    RenveBex.Torque.TS.Material x = new RenveBex.Torque.TS.Material();
            x.Name = "nothing.png";
            pcs.Shape.MaterialList[0] = x;
            pcs.Shape.MaterialList[1] = x;
            pcs.Shape.MaterialList[2] = x;
        }
        /// <summary>
        /// Applies option slot of part index to the shape named n and to Game.wmaterials[wm]. Parts
        /// in the path that runs: 0 body shape then hair, 1 hair, 2 eyes, 3 mouth, 4 face, 5 chest,
        /// 6 arm, 7 hand, 8 newwaist01, 9 leg, 10 design, 11 knee, 12 boot. Any other index changes
        /// nothing but the final binding of the shared material to slot 0. The step-back code
        /// lowers slot and the cursor together by one, so it keeps them in step only when slot
        /// mirrors that cursor.
        /// </summary>
        public static void CAWSetting(int index, int slot, string n, int wm)
        {
		    // Same precondition as in CAWSetting2: n must name an existing T2DShape3D, or the cast
		    // or the later pcs.Shape access throws.
		    T2DShape3D pcs = (T2DShape3D)TorqueObjectDatabase.Instance.FindObject(n);
            bool methodTest = false;
            if (methodTest == true)
            {
			    RenveBex.Torque.TS.Material x = new RenveBex.Torque.TS.Material();
			    int pick=slot;
			    if (index==0){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<6){
					    x.Name="nothing.png";
					    pcs.Shape.MaterialList[11]=x;
					    pcs.Shape.MaterialList[16]=x;
					    pcs.Shape.MaterialList[19]=x;
					    x.Name="default.png";
					    pcs.Shape.MaterialList[8]=x;
					    int shapemat=0;
					    shapemat=8;
					    if(pick==1){shapemat=8;}//chest
					    if(pick==2){shapemat=11;}//arm
					    if(pick==3){shapemat=16;}//wasit
					    if(pick==4){shapemat=16;}//leg
					    if(pick==5){shapemat=19;}//boot
					    x.Name=skinArray[Game.currentCAWPositions[1]];
					    pcs.Shape.MaterialList[shapemat]=x;
					    if(pick==1||pick==3||pick==5){
						    x.Name=skinArray[Game.currentCAWPositions[1]];
						    pcs.Shape.MaterialList[8]=x;
					    }
                        if (pick == 0 || pick == 2 || pick == 4)
                        {
						    x.Name=skinArray[Game.currentCAWPositions[2]];
						    pcs.Shape.MaterialList[8]=x;
					    }
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 6)
				    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==1){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<19){
					    int shapemat=0;
					    shapemat=8;
					    if(Game.currentCAWPositions[0]==1){shapemat=8;}//chest
					    if(Game.currentCAWPositions[0]==2){shapemat=11;}//arm
					    if(Game.currentCAWPositions[0]==3){shapemat=16;}//wasit
					    if(Game.currentCAWPositions[0]==4){shapemat=16;}//leg
					    if(Game.currentCAWPositions[0]==5){shapemat=19;}//boot
					    if(Game.currentCAWPositions[0]>0){
						    x.Name=skinArray[pick];
						    pcs.Shape.MaterialList[shapemat]=x;
					    }
					    if(Game.currentCAWPositions[0]==1||Game.currentCAWPositions[0]==3||Game.currentCAWPositions[0]==5){
						    x.Name=skinArray[pick];
						    pcs.Shape.MaterialList[8]=x;
					    }
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 19)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==2){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<19){
					    x.Name=skinArray[pick];
					    pcs.Shape.MaterialList[1]=x;
					    if(Game.currentCAWPositions[0]==0||Game.currentCAWPositions[0]==2||Game.currentCAWPositions[0]==4){
						    pcs.Shape.MaterialList[8]=x;
					    }
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 19)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==3){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<36){
					    pick++;
					    string y="";if(pick<10){y="0"+pick;x.Name="face"+y+".jpg";}else{x.Name="face"+pick+".jpg";}
					    pcs.Shape.MaterialList[9]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 36)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==4){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<35 && fhairArray[pick]!=null){
				    x.Name=fhairArray[pick];
					    pcs.Shape.MaterialList[14]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 35)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==5){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<67){
				        if(chestArray[pick]!=null){
				            x.Name=chestArray[pick];
					        pcs.Shape.MaterialList[0]=x;
					        if(Game.currentCAWPositions[6]==1){x.Name=chestArray[pick];}
					        if(Game.currentCAWPositions[6]==0){x.Name="nothing.png";}
				        }
					    pcs.Shape.MaterialList[18]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 67)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==6){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<2){
					    if(pick==0){x.Name="nothing.png";}
					    if(pick==1){x = pcs.Shape.MaterialList[0];}//if none selected must be newchest01(a plain shirt)
					    pcs.Shape.MaterialList[18]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 2)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==7){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<60 && armArray[pick]!=null){
					    x.Name=armArray[pick];
					    pcs.Shape.MaterialList[5]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 60)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==8){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<20){
					    x.Name=colorArray[pick];
					    pcs.Shape.MaterialList[17]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 20)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==9){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<19){
					    x.Name=skinArray[pick];
					    pcs.Shape.MaterialList[7]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 19)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==10){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<19){
					    x.Name=skinArray[pick];
					    pcs.Shape.MaterialList[6]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 19)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==11){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<26 && waistArray[pick]!=null){
					    x.Name=waistArray[pick];
					    pcs.Shape.MaterialList[2]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 26)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==12){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<65 && legArray[pick]!=null){
					    x.Name=legArray[pick];
					    pcs.Shape.MaterialList[3]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 65)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==13){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<20){
					    x.Name=colorArray[pick];
					    pcs.Shape.MaterialList[10]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 20)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]-=1;
				    }
			    }
			    if (index==14){
				    if (Game.currentCAWPositions[Game.CawLookYsPos]<19 && skinArray[pick]!=null){
					    x.Name=skinArray[pick];
					    pcs.Shape.MaterialList[4]=x;
				    }
				    if (Game.currentCAWPositions[Game.CawLookYsPos] == 19)
                    {
					    Game.currentCAWPositions[Game.CawLookYsPos]--;
				    }
			    }
            }
            //-----NEW START
            if (methodTest == false)
            {
                // pick is a working copy of slot; the bound checks below lower it without touching
                // the caller's value, and part 0 replaces it with the stored hair option.
                int pick = slot;
                // Body part: options 0 to 3 each load a different DTS file into the shape, and
                // option 4 is pulled back to 3. After the shape work the body texture and tint are
                // set, and the hair part runs in the same call.
                if (index == 0)
                {
                    // The stream is opened read-only with a path relative to the process working
                    // directory and is closed once ReadShape returns.
                    if (pick == 0)
                    {
                        RenveBex.Torque.TS.Material x = new RenveBex.Torque.TS.Material();

                        String path = "data/shapes/testguy.dts";
		                System.IO.FileStream file = new System.IO.FileStream( path, System.IO.FileMode.Open,
						                System.IO.FileAccess.Read );
						                RenveBex.Torque.TS.ShapeReader sr = new RenveBex.Torque.TS.ShapeReader();
		                RenveBex.Torque.TS.Shape loadedShape1 = new RenveBex.Torque.TS.Shape();
		                loadedShape1 = sr.ReadShape( file );
		                file.Close();
		                System.IO.FileInfo fileinfo = new System.IO.FileInfo( path );
		                // FileInfo gives an absolute directory, but the next line overwrites it
		                // with Game.dtsshape's FilePath minus the executable directory and its
		                // backslash. Example: with ExecutableDirectory D:\Arcade and a FilePath of
		                // D:\Arcade\data\shapes, the result is data\shapes.
		                loadedShape1.FilePath = fileinfo.DirectoryName;
		                loadedShape1.FilePath = Game.dtsshape.FilePath.Replace(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
		                // Assigning a new Shape replaces the whole mesh, including its material
		                // list, so material changes made on the old shape do not carry over; the
		                // blanking at the end of this branch and the binding at the end of the
		                // method act on the new list.
		                pcs.Shape = loadedShape1;
                        
                        // Triggers, ground and node transforms, sequences and names are copied
                        // from Game.dtsshape onto the shape held by the reader, so every body
                        // variant gets the same animation data.
                        sr.getShape().Triggers = Game.dtsshape.Triggers;
                        sr.getShape().GroundRotations = Game.dtsshape.GroundRotations;
                        sr.getShape().GroundTranslations = Game.dtsshape.GroundTranslations;
                        sr.getShape().Sequences = Game.dtsshape.Sequences;
                        sr.getShape().NodeRotations = Game.dtsshape.NodeRotations;
                        sr.getShape().NodeTranslations = Game.dtsshape.NodeTranslations;
                        sr.getShape().Names = Game.dtsshape.Names;
		                // FilePath is set twice more; the value that stays is Game.dtsshapeFat's
		                // FilePath with the executable-directory prefix removed, as worked out
		                // above.
		                loadedShape1.FilePath = fileinfo.DirectoryName;
		                loadedShape1.FilePath = Game.dtsshapeFat.FilePath.Replace(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
                        
		                // A thread named default is added with no starting sequence and then set
		                // to the pose sequence, with 0 as the last argument, so the newly loaded
		                // mesh starts in that pose.
		                pcs.AddThread( "default", null, true );
		                pcs.SetSequence( "default", "pose", 0 );
                        // Slots 0 to 2 share this one Material; the hair part that follows
                        // replaces slots 1 and 2, so after the call only slot 0 still holds this
                        // object.
                        x.Name = "nothing.png";//possible fix for z-fight?
                        pcs.Shape.MaterialList[0] = x;
                        pcs.Shape.MaterialList[1] = x;
                        pcs.Shape.MaterialList[2] = x;
                        
                    }
                    // Same steps as option 0 but reading testguyfat.dts; only the file path
                    // differs between the four branches, so any change to the loading steps
                    // belongs in all of them.
                    if (pick == 1)
                    {
                        String path = "data/shapes/testguyfat.dts";
                        System.IO.FileStream file = new System.IO.FileStream(path, System.IO.FileMode.Open,
                                        System.IO.FileAccess.Read);
                        RenveBex.Torque.TS.ShapeReader sr = new RenveBex.Torque.TS.ShapeReader();
                        RenveBex.Torque.TS.Shape loadedShape1 = new RenveBex.Torque.TS.Shape();
                        loadedShape1 = sr.ReadShape(file);
                        file.Close();
                        System.IO.FileInfo fileinfo = new System.IO.FileInfo(path);
                        loadedShape1.FilePath = fileinfo.DirectoryName;
                        loadedShape1.FilePath = Game.dtsshape.FilePath.Replace(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
                        pcs.Shape = loadedShape1;

                        sr.getShape().Triggers = Game.dtsshape.Triggers;
                        sr.getShape().GroundRotations = Game.dtsshape.GroundRotations;
                        sr.getShape().GroundTranslations = Game.dtsshape.GroundTranslations;
                        sr.getShape().Sequences = Game.dtsshape.Sequences;
                        sr.getShape().NodeRotations = Game.dtsshape.NodeRotations;
                        sr.getShape().NodeTranslations = Game.dtsshape.NodeTranslations;
                        sr.getShape().Names = Game.dtsshape.Names;
                        loadedShape1.FilePath = fileinfo.DirectoryName;
                        loadedShape1.FilePath = Game.dtsshapeFat.FilePath.Replace(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
                        pcs.AddThread("default", null, true);
                        pcs.SetSequence("default", "pose", 0);
                        RenveBex.Torque.TS.Material x = new RenveBex.Torque.TS.Material();
                        x.Name = "nothing.png";//possible fix for z-fight?
                        pcs.Shape.MaterialList[0] = x;
                        pcs.Shape.MaterialList[1] = x;
                        pcs.Shape.MaterialList[2] = x;
                    }
                    // Same loading steps again, this time for testguytall.dts.
                    if (pick == 2)
                    {
                        String path = "data/shapes/testguytall.dts";
                        System.IO.FileStream file = new System.IO.FileStream(path, System.IO.FileMode.Open,
                                        System.IO.FileAccess.Read);
                        RenveBex.Torque.TS.ShapeReader sr = new RenveBex.Torque.TS.ShapeReader();
                        RenveBex.Torque.TS.Shape loadedShape1 = new RenveBex.Torque.TS.Shape();
                        loadedShape1 = sr.ReadShape(file);
                        file.Close();
                        System.IO.FileInfo fileinfo = new System.IO.FileInfo(path);
                        loadedShape1.FilePath = fileinfo.DirectoryName;
                        loadedShape1.FilePath = Game.dtsshape.FilePath.Replace(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
                        pcs.Shape = loadedShape1;

                        sr.getShape().Triggers = Game.dtsshape.Triggers;
                        sr.getShape().GroundRotations = Game.dtsshape.GroundRotations;
                        sr.getShape().GroundTranslations = Game.dtsshape.GroundTranslations;
                        sr.getShape().Sequences = Game.dtsshape.Sequences;
                        sr.getShape().NodeRotations = Game.dtsshape.NodeRotations;
                        sr.getShape().NodeTranslations = Game.dtsshape.NodeTranslations;
                        sr.getShape().Names = Game.dtsshape.Names;
                        loadedShape1.FilePath = fileinfo.DirectoryName;
                        loadedShape1.FilePath = Game.dtsshapeFat.FilePath.Replace(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
                        pcs.AddThread("default", null, true);
                        pcs.SetSequence("default", "pose", 0);
                        RenveBex.Torque.TS.Material x = new RenveBex.Torque.TS.Material();
                        x.Name = "nothing.png";//possible fix for z-fight?
                        pcs.Shape.MaterialList[0] = x;
                        pcs.Shape.MaterialList[1] = x;
                        pcs.Shape.MaterialList[2] = x;
                    }
                    // Same loading steps for testguysuperfat.dts, the last file-backed body
                    // option.
                    if (pick == 3)
                    {
                        String path = "data/shapes/testguysuperfat.dts";
                        System.IO.FileStream file = new System.IO.FileStream(path, System.IO.FileMode.Open,
                                        System.IO.FileAccess.Read);
                        RenveBex.Torque.TS.ShapeReader sr = new RenveBex.Torque.TS.ShapeReader();
                        RenveBex.Torque.TS.Shape loadedShape1 = new RenveBex.Torque.TS.Shape();
                        loadedShape1 = sr.ReadShape(file);
                        file.Close();
                        System.IO.FileInfo fileinfo = new System.IO.FileInfo(path);
                        loadedShape1.FilePath = fileinfo.DirectoryName;
                        loadedShape1.FilePath = Game.dtsshape.FilePath.Replace(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
                        pcs.Shape = loadedShape1;

                        sr.getShape().Triggers = Game.dtsshape.Triggers;
                        sr.getShape().GroundRotations = Game.dtsshape.GroundRotations;
                        sr.getShape().GroundTranslations = Game.dtsshape.GroundTranslations;
                        sr.getShape().Sequences = Game.dtsshape.Sequences;
                        sr.getShape().NodeRotations = Game.dtsshape.NodeRotations;
                        sr.getShape().NodeTranslations = Game.dtsshape.NodeTranslations;
                        sr.getShape().Names = Game.dtsshape.Names;
                        loadedShape1.FilePath = fileinfo.DirectoryName;
                        loadedShape1.FilePath = Game.dtsshapeFat.FilePath.Replace(RenveBex.Torque.XNA.TorqueEngineComponent.Instance.ExecutableDirectory + "\\", String.Empty);
                        pcs.AddThread("default", null, true);
                        pcs.SetSequence("default", "pose", 0);
                        RenveBex.Torque.TS.Material x = new RenveBex.Torque.TS.Material();
                        x.Name = "nothing.png";//possible fix for z-fight?
                        pcs.Shape.MaterialList[0] = x;
                        pcs.Shape.MaterialList[1] = x;
                        pcs.Shape.MaterialList[2] = x;
                    }
                    // Option 4 is one past the last body file: pick drops to 3 and the cursor
                    // steps back. The option-3 test has already run, so no shape is loaded on this
                    // call; the mesh from the previous choice stays, while the texture and tint
                    // below are still set.
                    if (pick == 4)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }

                    // Part 0 puts the same white texture into Texture1 for every body option, so
                    // the body's color comes only from ColorTint1.
                    Game.wmaterials[wm].Texture1 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/white");
                     // The tint is found in two steps: currentCAWColors[0] gives an index into
                     // Game.theColors. While Game.state is cawmove, that tint is replaced by
                     // theColors[23].
                     Game.wmaterials[wm].ColorTint1 = Game.theColors[Game.currentCAWColors[0]];
                     if (Game.state == "cawmove")
                     {
                         Game.wmaterials[wm].ColorTint1 = Game.theColors[23];
                     }
                     // Falls through to the hair part within the same call: index becomes 1 so the
                     // next test passes, and pick takes the stored hair option from
                     // Game.currentCAWPositions[1], which puts the hair back on the shape just
                     // loaded. Example: body option 2 with stored hair option 5 loads
                     // testguytall.dts, then loads newhairold into Texture3 and binds slot 1.
                     index = 1;
                     pick = Game.currentCAWPositions[1];
                }
                // Hair part. Slots 1 and 2 first get fresh Material objects named nothing.png,
                // separate from each other and from slot 0, so a render material bound to one of
                // them below applies to that slot alone.
                if (index == 1)
                {
                    RenveBex.Torque.TS.Material x = new RenveBex.Torque.TS.Material();
                    x.Name = "nothing.png";
                    pcs.Shape.MaterialList[1] = x;
                    RenveBex.Torque.TS.Material x2 = new RenveBex.Torque.TS.Material();
                    x2.Name = "nothing.png";
                    pcs.Shape.MaterialList[2] = x2;
                    // Seven options, 0 to 6, exist; option 7 is pulled back to 6 together with the
                    // cursor. Options above 7 match no test and leave Texture3 as it was, while
                    // ColorTint3 below is still updated.
                    if (pick == 7)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    // Options 0, 1, 4 and 6 only change Texture3. Options 2 and 5 also bind the
                    // shared material to slot 1, and option 3 binds it to slot 2, so those mesh
                    // parts draw with the shared material as well.
                    if (pick == 0)
                    {
                        Game.wmaterials[wm].Texture3 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/nothing");
                    }
                    if (pick == 1)
                    {
                        Game.wmaterials[wm].Texture3 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/newmow");
                    }
                    if (pick == 2)
                    {
                        Game.wmaterials[wm].Texture3 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/newhair");
                        pcs.Shape.MaterialList[1]._renderMaterial = Game.wmaterials[wm];
                    }
                    if (pick == 3)
                    {
                        Game.wmaterials[wm].Texture3 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/newhair");
                        pcs.Shape.MaterialList[2]._renderMaterial = Game.wmaterials[wm];
                    }
                    if (pick == 4)
                    {
                        Game.wmaterials[wm].Texture3 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/newhair");
                    }
                    if (pick == 5)
                    {
                        Game.wmaterials[wm].Texture3 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/newhairold");
                        pcs.Shape.MaterialList[1]._renderMaterial = Game.wmaterials[wm];
                    }
                    if (pick == 6)
                    {
                        Game.wmaterials[wm].Texture3 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/oldshort");
                    }
                    // Hair tint comes from currentCAWColors[1]. It is set after the texture
                    // choice, so even an option with no matching branch gets a new tint.
                    Game.wmaterials[wm].ColorTint3 = Game.theColors[Game.currentCAWColors[1]];
                }
                if (index == 2)
                {
                    // Bound check shared by the table parts: pick + 1 > Length holds when pick
                    // equals or exceeds the array length. Example: eyesArray has 11 entries, so
                    // pick 11 gives 12 > 11, pick becomes 10 and the cursor steps back with it,
                    // loading neweyes10. The step is a single one, so pick may exceed the last
                    // entry by at most one and must not be negative.
                    if (pick + 1 > eyesArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    Game.wmaterials[wm].Texture5 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + eyesArray[pick]);
                    // Each table part k from 2 to 12 reads its tint index from
                    // currentCAWColors[k]; hair uses entry 1 and the body uses entry 0.
                    Game.wmaterials[wm].ColorTint5 = Game.theColors[Game.currentCAWColors[2]];
                }
                if (index == 3)
                {
                    // mouthArray has 9 entries, so option 9 is pulled back to 8 before the lookup.
                    if (pick + 1 > mouthArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    Game.wmaterials[wm].Texture6 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + mouthArray[pick]);
                    Game.wmaterials[wm].ColorTint6 = Game.theColors[Game.currentCAWColors[3]];
                }
                if (index == 4)
                {
                    // faceArray has 27 entries, so option 27 becomes 26; the face texture goes
                    // into Texture4, not Texture3, which hair uses.
                    if (pick + 1 > faceArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    Game.wmaterials[wm].Texture4 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + faceArray[pick]);
                    Game.wmaterials[wm].ColorTint4 = Game.theColors[Game.currentCAWColors[4]];
                }
                // Chest uses Texture7 and tint entry 5; chestArray has 22 entries, so option 22 is
                // pulled back to 21.
                if (index == 5)
                {
                    if (pick + 1 > chestArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    // A null entry skips the texture and the tint together, so ColorTint7 only
                    // changes along with a texture load.
                    if (chestArray[pick] != null)
                    {
                        Game.wmaterials[wm].Texture7 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + chestArray[pick]);
                        Game.wmaterials[wm].ColorTint7 = Game.theColors[Game.currentCAWColors[5]];
                    }
                }
                // Arm part 6 reads armArray, which has 4 entries, into Texture2, with tint entry
                // 6.
                if (index == 6)
                {
                    if (pick + 1 > armArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    if (armArray[pick] != null)
                    {
                        Game.wmaterials[wm].Texture2 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + armArray[pick]);
                        Game.wmaterials[wm].ColorTint2 = Game.theColors[Game.currentCAWColors[6]];
                    }
                }
                // Hand part 7 reads handArray into Texture8, with tint entry 7; option 5 is pulled
                // back to 4.
                if (index == 7)
                {
                    if (pick + 1 > handArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    if (handArray[pick] != null)
                    {
                        Game.wmaterials[wm].Texture8 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + handArray[pick]);
                        Game.wmaterials[wm].ColorTint8 = Game.theColors[Game.currentCAWColors[7]];
                    }
                }
                // Part 8 loads newwaist01 for every option, so across choices only ColorTint9,
                // from tint entry 8, changes.
                if (index == 8)
                {
                    if (pick + 1 > handArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    Game.wmaterials[wm].Texture9 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/newwaist01");
                    Game.wmaterials[wm].ColorTint9 = Game.theColors[Game.currentCAWColors[8]];
                }
                // Leg part 9 reads legArray into Texture10; with 5 entries, option 5 is pulled
                // back to 4, which loads newleg05.
                if (index == 9)
                {
                    if (pick + 1 > legArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    if (legArray[pick] != null)
                    {
                        Game.wmaterials[wm].Texture10 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + legArray[pick]);
                        Game.wmaterials[wm].ColorTint10 = Game.theColors[Game.currentCAWColors[9]];
                    }
                }
                // Design part 10 reads designArray, which has 33 entries, into Texture11 with tint
                // entry 10.
                if (index == 10)
                {
                    if (pick + 1 > designArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    if (designArray[pick] != null)
                    {
                        Game.wmaterials[wm].Texture11 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + designArray[pick]);
                        Game.wmaterials[wm].ColorTint11 = Game.theColors[Game.currentCAWColors[10]];
                    }
                }
                // Knee part 11 reads kneeArray into Texture12; only options 0 and 1 exist.
                if (index == 11)
                {
                    if (pick + 1 > kneeArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    if (kneeArray[pick] != null)
                    {
                        Game.wmaterials[wm].Texture12 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + kneeArray[pick]);
                        Game.wmaterials[wm].ColorTint12 = Game.theColors[Game.currentCAWColors[11]];
                    }
                }
                // Boot part 12 reads bootArray into Texture13 with tint entry 12; only options 0
                // and 1 exist.
                if (index == 12)
                {
                    if (pick + 1 > bootArray.Length)
                    {
                        pick -= 1;
                        Game.currentCAWPositions[Game.CawLookYsPos] -= 1;
                    }
                    if (bootArray[pick] != null)
                    {
                        Game.wmaterials[wm].Texture13 = ResourceManager.Instance.CurrentContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("data/shapes/" + bootArray[pick]);
                        Game.wmaterials[wm].ColorTint13 = Game.theColors[Game.currentCAWColors[12]];
                    }
                }
                // Runs for every part number, including unknown ones, and binds
                // Game.wmaterials[wm] as the render material of slot 0, so wm must be a valid
                // index into Game.wmaterials. After part 0, slot 0 holds the blank Material set in
                // the body branch, and this line is what links it to the shared textures and
                // tints. For other parts it restates the binding so the changes above show through
                // slot 0.
                pcs.Shape.MaterialList[0]._renderMaterial = Game.wmaterials[wm];
            }
            //-----NEW END
        }
    }
}
