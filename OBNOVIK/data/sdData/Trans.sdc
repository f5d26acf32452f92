Good morning, would you like some coffee? 
Yes please, I drink coffee every morning before work. 
Do you take milk in your coffee? 
Just a little milk and no sugar. 
The coffee here is better than the coffee at the station. 
My friend works at the station cafe. 
Is your friend coming to the party tomorrow? 
She said she would come after work. 
What time does the party start? 
It starts at seven in the evening. 
Should I bring something to eat? 
Bring some fruit if you can. 
I will buy apples at the market tomorrow morning. 
The market opens early in the morning on weekdays. 
How was your weekend? 
I went hiking with my friend on Saturday. 
The weather was perfect for a walk. 
It rained all day on Sunday. 
I stayed home and read a book. 
What book are you reading now? 
A novel about a small town by the sea. 
Can you lend it to me when you finish? 
Of course, I will bring it tomorrow. 
Excuse me, where is the nearest bank? 
Go straight and turn left at the corner. 
Is it far from here? 
No, it is about five minutes on foot. 
Thank you for your help. 
You are welcome, have a nice day. 
Sorry, I missed the morning bus today. 
The bus did not come for twenty minutes. 
Next time, please call me if you are late. 
Let us start the meeting now. 
Today we will talk about the new plan. 
Does anyone have a question? 
Can we have a coffee break first? 
Good idea, let us take ten minutes. 
The coffee machine on this floor is broken. 
Use the machine on the third floor. 
This morning I made tea instead of coffee at home. 
Tea is better for you in the evening. 
I cannot sleep if I drink coffee at night. 
Me too, so I drink my coffee in the morning only. 
Where did you buy that bag? 
My friend gave it to me for my birthday. 
When is your birthday? 
It was last Friday. 
Happy birthday, even if it is late. 
Let us have dinner together this week. 
How about Thursday evening? 
Thursday is fine, I will call you in the morning. 
What do you want to eat? 
I know a good noodle shop near the station. 
Noodles sound great on a cold day. 
It will be cold again tomorrow. 
Then wear a warm coat tomorrow. 
See you tomorrow at the station. 
