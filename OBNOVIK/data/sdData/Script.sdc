JUNE: The lamp at the top of the tower went out again last night.
TOMAS: Then the ships in the bay had nothing to guide them home.
JUNE: I climbed the stairs twice and the wind blew the match out both times.
TOMAS: We should ask the man in the village for a new wick.
JUNE: The man in the village only sells fish and rope.
TOMAS: Then we write to the office in the city.
JUNE: A letter takes a week to reach the city and the storm comes tomorrow.
TOMAS: So we fix the lamp ourselves before the sun goes down.
JUNE: Bring the toolbox from the shed behind the house.
TOMAS: The shed door is stuck. The rain swelled the wood.
JUNE: Pull harder. Lift the handle and pull at the same time.
TOMAS: It opened. The toolbox is under the old sail.
JUNE: Good. Now carry it up to the top of the tower.
TOMAS: How many steps are there in this tower?
JUNE: One hundred and twelve. I counted them the first week we lived here.
TOMAS: You count everything. You counted the gulls on the roof yesterday.
JUNE: There were nine. The big one stole my bread.
TOMAS: Here we are. The glass is covered in salt.
JUNE: Wipe the glass first. The light cannot get through the salt.
TOMAS: Where is the cloth?
JUNE: In the drawer under the window, next to the map.
TOMAS: This map is older than the lighthouse.
JUNE: My grandmother drew it. She marked every rock in the bay.
TOMAS: What is the red cross near the north point?
JUNE: That is where the Morning Star went down, fifty years ago.
TOMAS: Did anyone live?
JUNE: The cook swam to the shore and walked to the village in the dark.
TOMAS: The cook must have been very strong.
JUNE: He opened the bakery on the harbour road. His grandson still runs it.
TOMAS: The bakery with the blue door? They make the best bread in the county.
JUNE: The same one. Now hand me the screwdriver.
TOMAS: The small one or the long one?
JUNE: The long one. The screw at the back of the lamp is deep.
TOMAS: Be careful. The rail on this side is loose.
JUNE: I know. I tied it with the rope from the boat.
TOMAS: The rope from the boat? Then how do we tie the boat?
JUNE: The boat is on the sand until spring. Nobody sails in this weather.
TOMAS: The screw is turning. Keep going.
JUNE: It is out. Look at the wick. It is black and thin as a thread.
TOMAS: No wonder the flame died. Is there a spare in the toolbox?
JUNE: Check the tin at the bottom of the toolbox.
TOMAS: I see nails, a bell, a key and a photograph.
JUNE: Give me the photograph.
TOMAS: Who is the woman standing by the door?
JUNE: That is my grandmother on the day the lamp was first lit.
TOMAS: She looks like you. The same frown.
JUNE: Very funny. Is there a wick in the tin or not?
TOMAS: No wick. Only the key.
JUNE: The key opens the cupboard in the cellar. There may be wicks in the cupboard.
TOMAS: I will go down to the cellar.
JUNE: Take the torch. The cellar is dark and the floor is wet.
TOMAS: The torch has no batteries.
JUNE: Then take a candle from the kitchen.
TOMAS: I found a candle. I am going down the stairs now.
JUNE: Mind the last step. It is broken.
TOMAS: Too late. I found the last step.
JUNE: Are you hurt?
TOMAS: Only my pride. The cupboard is here by the wall.
JUNE: Try the key.
TOMAS: The lock is rusty but the key turns.
JUNE: What is inside the cupboard?
TOMAS: Jars of oil, a box of matches and a roll of wicks.
JUNE: Bring the whole roll and two jars of the oil.
TOMAS: Coming up. Hold the candle at the top of the stairs.
JUNE: I have the candle. Watch the broken step again.
TOMAS: I am watching it. There, I am up.
JUNE: Cut a wick the length of my hand.
TOMAS: Like this?
JUNE: A little longer. The flame needs to reach the mirror.
TOMAS: Now it fits. Put the screw back in.
JUNE: Fill the lamp with the oil. Slowly, do not spill it.
TOMAS: The oil smells of fish.
JUNE: All the oil in this house smells of fish. Light the match.
TOMAS: The wind is coming through the broken pane.
JUNE: Stand in front of the pane and block the wind with your back.
TOMAS: The match is lit. The wick is burning.
JUNE: Close the glass. Turn the handle to start the mirror.
TOMAS: It is turning. Look at the beam on the water.
JUNE: The beam reaches the north point. The ships will see it.
TOMAS: We did it before the storm.
JUNE: We still have to stay up and keep the flame alive all night.
TOMAS: Then I will make the tea.
JUNE: Make it strong. Use the tin with the green lid.
TOMAS: The tin with the green lid is empty.
JUNE: Then use the tin with the yellow lid.
TOMAS: The yellow tin has buttons in it.
JUNE: The buttons were my grandmother's. The tea is in the jar by the stove.
TOMAS: Found it. The kettle is on the stove.
JUNE: The storm is here. Listen to the rain on the roof.
TOMAS: The whole tower is shaking.
JUNE: The tower has stood in worse storms than this.
TOMAS: How do you know?
JUNE: The logbook. Every keeper wrote the weather in the logbook each night.
TOMAS: Where is the logbook?
JUNE: On the desk in the watch room, under the lamp.
TOMAS: The first page says the winter of the great ice.
JUNE: Read me the entry for the night of the great storm.
TOMAS: The sea came over the rocks and the keeper stayed at the lamp until morning.
JUNE: Then we stay at the lamp until morning too.
TOMAS: The kettle is singing.
JUNE: Pour the tea and bring the blanket from the chair.
TOMAS: Here is your tea. The blanket smells of smoke.
JUNE: Everything in the tower smells of smoke or fish.
TOMAS: I see a light out in the bay.
JUNE: Where? Point to it.
TOMAS: There, past the second rock. It is moving toward the harbour.
JUNE: A fishing boat. They can see the beam. They are turning away from the rocks.
TOMAS: They are safe.
JUNE: Write it in the logbook. The time and the weather.
TOMAS: Midnight. Strong wind from the west. One boat passed the north point safely.
JUNE: Good. Now add that the new keeper fell down the cellar stairs.
TOMAS: I am not writing that in the logbook.
JUNE: The logbook is for the truth.
TOMAS: Then I will write that the old keeper talks too much.
JUNE: The wind is dropping. Can you hear it?
TOMAS: The rain is softer now.
JUNE: Check the flame. It should be steady and white.
TOMAS: The flame is steady. The glass is clean.
JUNE: Then sit down and drink the tea before it gets cold.
TOMAS: The sky is turning grey in the east.
JUNE: The night is almost over. We can sleep when the sun is up.
TOMAS: Who wakes us if another ship comes?
JUNE: Nobody sails in daylight without seeing the rocks. The sun does our work.
TOMAS: Then the sun can have the watch.
JUNE: Put out the flame when the sun touches the water.
TOMAS: The sun is touching the water now.
JUNE: Turn the wick down slowly. Do not blow on it.
TOMAS: It is out. The smoke is going up the chimney.
JUNE: We kept the lamp alive all night.
TOMAS: Tonight we do the same thing again.
JUNE: And every night after that, until the spring.
TOMAS: Then I need to buy more tea in the village.
JUNE: And a new torch. And batteries for the torch.
TOMAS: And a new step for the cellar.
JUNE: Write it all down. The list goes on the door of the kitchen.
TOMAS: The list is longer than the logbook already.
